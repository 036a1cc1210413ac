/*
 * Payment entity that holds only an integer key.
 */
namespace LorviNor.Models
{
    public class Payment
    {
        public int Id { get; set; }
    }
}
