/*
 * Bundles a company, user, address and contact in one object.
 */
using Data.Models;

namespace WebAppDp.ViewModels
{
    public class RegistrationVM
    {
        public Company Company { get; set; }
        public User User { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
    }
}
