/*
 * Setting row pairing an optional key name with a string value.
 */
namespace LorviNor.Models
{
    public class SiteSettings
    {
        public int Id { get; set; }
        public string? KeyName { get; set; }
        public string? Value { get; set; }
    }
}
