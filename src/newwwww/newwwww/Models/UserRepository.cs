/*
 * Saves each new customer with a short-lived context that is disposed after SaveChanges commits
 * the insert.
 */
using System.Web;

namespace newwwww.Models
{
    public class UserRepository : IuserRepository
    {
        public void Add(CustomerContact c)
        {
            using (var context = new Database1Entities3())
            {
                context.CustomerContacts.Add(c);
                context.SaveChanges();
            }
        }
    }
}
