/*
 * Abstraction for saving a new customer, letting HomeController receive its storage through
 * injection.
 */
namespace newwwww.Models
{
    public interface IuserRepository
    {
        void Add(CustomerContact cust);
    }
}
