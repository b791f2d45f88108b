/*
 * User name parts with address and company ids, without login data.
 */
namespace WebAppDp.ViewModels
{
    public class InfoUserVM
    {
        public string Name { get; set; }
        public string LastName { get; set; }
        public long AddressId { get; set; }
        public long CompanyId { get; set; }
    }
}
