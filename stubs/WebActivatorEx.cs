// Stand-in for WebActivatorEx, which is not served here: runs the methods its attributes name
// before the application starts, and the shutdown ones when its domain unloads.
using System;
using System.Reflection;
using System.Web.Compilation;

[assembly: System.Web.PreApplicationStartMethod(typeof(WebActivatorEx.ActivationManager), "Run")]

namespace WebActivatorEx
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PreApplicationStartMethodAttribute : Attribute
    {
        public PreApplicationStartMethodAttribute(Type type, string methodName)
        {
            Method = type.GetMethod(methodName);
        }

        internal MethodInfo Method { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class ApplicationShutdownMethodAttribute : Attribute
    {
        public ApplicationShutdownMethodAttribute(Type type, string methodName)
        {
            Method = type.GetMethod(methodName);
        }

        internal MethodInfo Method { get; }
    }

    public static class ActivationManager
    {
        /// <summary>
        /// Runs each assembly's start methods in attribute order, without the Order sorting that
        /// WebActivatorEx's attributes allow.
        /// </summary>
        public static void Run()
        {
            foreach (Assembly assembly in BuildManager.GetReferencedAssemblies())
            {
                foreach (var start in assembly.GetCustomAttributes<PreApplicationStartMethodAttribute>())
                    start.Method.Invoke(null, null);
                foreach (var stop in assembly.GetCustomAttributes<ApplicationShutdownMethodAttribute>())
                    AppDomain.CurrentDomain.DomainUnload += (sender, e) => stop.Method.Invoke(null, null);
            }
        }
    }
}
