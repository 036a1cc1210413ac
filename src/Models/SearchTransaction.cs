/*
 * Search transaction entity holding only its integer key.
 */
namespace LorviNor.Models
{
    public class SearchTransaction
    {
        public int Id { get; set; }
    }
}
