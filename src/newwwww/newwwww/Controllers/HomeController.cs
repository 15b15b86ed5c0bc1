/*
 * Public storefront controller: most actions just render the view of the same name, while logIn,
 * Add and Save carry the logic. logIn tells the admin, whose password comes from app settings,
 * apart from customers looked up in CustomerContacts, and records the login in session keys that
 * other controllers check. Add stores a validated registration through the injected repository,
 * and Save writes uploaded files under ~/Files.
 */
using newwwww.Models;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;

namespace newwwww.Controllers
{
    public class HomeController : Controller
    {
        /// <summary>
        /// Supplied by Ninject through the constructor; bound to UserRepository in
        /// NinjectWebCommon.
        /// </summary>
        IuserRepository repo;

        /// <summary>
        /// Used only by logIn; repo writes through its own context, so the two do not share tracked
        /// entities.
        /// </summary>
        Database1Entities3 de = new Database1Entities3();

        public HomeController(IuserRepository repository)
        {
            repo = repository;
        }
        public ActionResult Index()
        {

            return View();
        }
        public ActionResult Index2()
        {

            return View();
        }
        public ActionResult Cart()
        {
            return View();
        }
        public ActionResult About()
        {
            return View();
        }
        public ActionResult Specials()
        {
            return View();
        }
        public ActionResult Category()
        {
            return View();
        }
        public ActionResult Category1()
        {
            return View();
        }
        public ActionResult Category2()
        {
            return View();
        }
        public ActionResult Category3()
        {
            return View();
        }
        public ActionResult Category4()
        {
            return View();
        }
        public ActionResult Category5()
        {
            return View();
        }
        public ActionResult Category6()
        {
            return View();
        }
        public ActionResult Category7()
        {
            return View();
        }
        public ActionResult Category8()
        {
            return View();
        }
        public ActionResult Register()
        {
            return View();
        }
        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult Myaccount()
        {
            return View();
        }

        [HttpPost]
        public ActionResult logIn()
        {
            string email = Request["email"];
            string pwd = Request["pwd"];
            // The admin path is checked first and never queries the database; it sets the "user"
            // key while customers get "user1", so a customer login does not pass AdminController's
            // check.
            if (email.Equals("admin@shop.example") && pwd.Equals(WebConfigurationManager.AppSettings["AdminPassword"]))
            {
                Session["user"] = "Caltalia Soldalio";
                return RedirectToAction("Index1", "Admin");
            }
            try
            {
                // First throws when no contact matches both email and password; the catch turns
                // that into a redirect back to the login page.
                var customer = de.CustomerContacts.First(x => x.Email.Equals(email) && x.PassWord.Equals(pwd));
                Session["user1"] = customer.Name;
                return RedirectToAction("Index2");
            }
            catch
            {
                return RedirectToAction("Myaccount");
            }
        }
        public ActionResult Details()
        {
            return View();
        }
        public ActionResult Bloggg()
        {
            return View();
        }
        public ActionResult Blog1()
        {
            return View();
        }
        public ActionResult D1()
        {
            return View();
        }
        public ActionResult D2()
        {
            return View();
        }
        public ActionResult D3()
        {
            return View();
        }
        public ActionResult D4()
        {
            return View();
        }
        public ActionResult D5()
        {
            return View();
        }
        public ActionResult D6()
        {
            return View();
        }
        public ActionResult Bloggg2()
        {
            return View();
        }
        public ActionResult Bloggg3()
        {
            return View();
        }
        public ActionResult Bloggg10()
        {
            return View();
        }
        public ActionResult Bloggg11()
        {
            return View();
        }

        public ActionResult Insert()
        {
            return View();
        }
        public ActionResult Gneck()
        {
            return View();
        }
        public ActionResult Rabta()
        {
            return View();
        }
        public ActionResult Rabta1()
        {
            return View();
        }
        public ActionResult Dmdearngs()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Add(CustomerContact c)
        {
            // Validity comes from the DataAnnotations on CustomerContact, for example a
            // 5-character PassWord fails the 6 to 20 length rule and sends the user back to
            // register.
            if (ModelState.IsValid)
            {
                repo.Add(c);
                return RedirectToAction("Index");
            }
            return RedirectToAction("register");
        }

        [HttpPost]
        public ActionResult Save()
        {
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i]; //Uploaded file
                // Path.GetFileName drops any client-side directory, and a new GUID is appended
                // after the full name, so uploading ring.jpg twice gives two files named
                // ring.jpg.<guid> that do not overwrite each other.
                file.SaveAs(Server.MapPath("~/Files/" + Path.GetFileName(file.FileName) + "." + Guid.NewGuid()));
            }
            // Renders the Contact view directly instead of redirecting, so the browser stays on
            // the Save URL.
            return View("Contact");
        }
    }
}
