/*
 * Ownership change for a sub-plot, matched by Schame like a plot transfer, but with no confirm
 * date or secretary.
 */
namespace LorviNor.Models
{
    public class TransferSub
    {
        public int Id { get; set; }
        public string? Schame { get; set; }
        public string? NewOwner { get; set; }
        public string? Gender { get; set; }
        public string? Address { get; set; }
        public string? MobileNo { get; set; }
        public string? PhoneNumber { get; set; }
        public DateTime? Created { get; set; }
        public string? Witnessed { get; set; }
    }
}
