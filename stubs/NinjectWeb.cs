// Stand-in for Ninject.Web.Common and Ninject.MVC5, which are not served here: the bootstrapper keeps
// the kernel and has MVC build controllers through it; NinjectHttpModule starts the module bound in it.
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernel = createKernelCallback();
            // GetServices gives at most one instance here, while Ninject's resolver returns every
            // binding of the type.
            DependencyResolver.SetResolver(kernel.TryGet, service => new[] { kernel.TryGet(service) }.Where(o => o != null));
        }

        public void ShutDown()
        {
            kernel.Dispose();
            kernel = null;
        }
    }

    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            (new Bootstrapper().Kernel.TryGet(typeof(IHttpModule)) as IHttpModule)?.Init(application);
        }

        public void Dispose() { }
    }

    // Ninject's disposes what is scoped to a request; nothing is scoped so here.
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication application) { }

        public void Dispose() { }
    }

    // Ninject's injects the application's own bound members; MvcApplication has none.
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication application) { }

        public void Dispose() { }
    }
}
