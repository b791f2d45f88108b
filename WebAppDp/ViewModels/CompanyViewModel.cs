/*
 * Flat company form with address fields; unlike Company, it keeps Ic as a long but Dic as a
 * string.
 */
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class CompanyViewModel : IViewModel
    {
        public string Name { get; set; }
        public long Ic { get; set; }
        public string Dic { get; set; }
        public string City { get; set; }
        public string Street { get; set; }
        public string ZipCode { get; set; }
    }
}
