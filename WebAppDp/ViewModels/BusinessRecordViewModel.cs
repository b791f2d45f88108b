/*
 * Business record plus its vendor object and its category and measure names.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class BusinessRecordViewModel : BusinessRecord, IViewModel
    {
        public Vendor dodavatel { get; set; }
        public string categoryName { get; set; }
        public string measureName { get; set; }
    }
}
