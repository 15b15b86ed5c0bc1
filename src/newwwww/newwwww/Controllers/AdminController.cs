/*
 * Admin screens for customer contacts, gated by comparing Session["user"] with the fixed value
 * that HomeController.logIn stores after an admin login. Each gated action falls back to a
 * redirect to Home/Myaccount when the session lacks that value. The POST actions edit records
 * through the controller's own context.
 */
using newwwww.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace newwwww.Controllers
{
    public class AdminController : Controller
    {
        //
        // GET: /Admin/

        Database1Entities3 de = new Database1Entities3();
        public ActionResult Index()
        {
            if (Session["user"] != null && Session["user"].Equals("Caltalia Soldalio"))
            {
                return View();
            }
            else
            {
                return RedirectToAction("myaccount", "Home");
            }
        }
        /// <summary>
        /// delete and update only render forms; the matching delete1 and update1 POST actions make
        /// the change and require an anti-forgery token.
        /// </summary>
        public ActionResult delete()
        {
            if (Session["user"] != null && Session["user"].Equals("Caltalia Soldalio"))
            {
                return View();
            }
            else
            {
                return RedirectToAction("myaccount", "Home");
            }
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult delete1(int id)
        {
            if (Session["user"] != null && Session["user"].Equals("Caltalia Soldalio"))
            {
                // First throws InvalidOperationException when no contact has this id, so an
                // unknown id fails the request instead of redirecting.
                var contact = de.CustomerContacts.First(x => x.Id == id);
                de.CustomerContacts.Remove(contact);
                de.SaveChanges();
                return RedirectToAction("Index1");
            }
            else
            {
                return RedirectToAction("myaccount", "Home");
            }
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult update1()
        {
            if (Session["user"] != null && Session["user"].Equals("Caltalia Soldalio"))
            {
                string name = Request["name"];
                string email = Request["email"];
                string phone = Request["phone"];
                string pwd = Request["pwd"];
                string company = Request["company"];
                string address = Request["address"];
                // The record is found by the submitted email, so this form cannot change a
                // contact's email; assigning Email below writes back the same value.
                var contact = de.CustomerContacts.First(x => x.Email == email);
                contact.Name = name; contact.Email = email; contact.Phone = phone; contact.PassWord = pwd; contact.Company = company; contact.Address = address;
                de.SaveChanges();
                return View();
            }
            else
            {
                return RedirectToAction("myaccount", "Home");
            }
        }
        public ActionResult update()
        {
            if (Session["user"] != null && Session["user"].Equals("Caltalia Soldalio"))
            {
                return View();
            }
            else
            {
                return RedirectToAction("myaccount", "Home");
            }
        }
        public ActionResult Index1()
        {
            ViewBag.message = "Welcome to the Online Jewelary Shop";
            return View();

        }
    }
}
