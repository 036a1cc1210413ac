/*
 * Company with only a key, which Save fills in.
 */
namespace LorviNor.Models
{
    public class Company
    {
        public int Id { get; set; }
    }
}
