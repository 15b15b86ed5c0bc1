/*
 * Declares an empty model class with no fields or behaviour.
 */
namespace newwwww.Models
{
    public class AdminRecord
    {
    }
}
