/*
 * Sub-plot record with the same owner and lease fields as a plot, but with no lease date and no
 * company link.
 */
namespace LorviNor.Models
{
    public class PlotInfoSub
    {
        public int Id { get; set; }
        public string? Town { get; set; }
        /// <summary>
        /// In the tests a sub-plot's Schame extends its parent's, as in A1/1, and sub-plot
        /// transfers match it exactly.
        /// </summary>
        public string? Schame { get; set; }
        public string? FullName { get; set; }
        public string? Gender { get; set; }
        public string? Address { get; set; }
        public string? MobileNo { get; set; }
        public string? PhoneNumber { get; set; }
        public DateTime? Created { get; set; }
        public DateTime? DateConfirm { get; set; }
        public string? Witnessed { get; set; }
        public string? Secretary { get; set; }
        public string? DigitalAddress { get; set; }
        public string? Lease { get; set; }
        public string? Remark { get; set; }
        public string? Uploadpdf { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public string? ImageUrl { get; set; }
    }
}
