/*
 * Identity user with an optional link to one company.
 */
using Microsoft.AspNetCore.Identity;

namespace LorviNor.Models
{
    public class ApplicationUser : IdentityUser
    {
        public int? CompanyId { get; set; }
        public Company? Company { get; set; }
    }
}
