/*
 * Vendor with its address, contact and bank account objects and an editable flag, as VendorHelper
 * fills them.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class VendorViewModel : Vendor, IViewModel
    {
        public bool editable { get; set; }
        public Address AddresModel { get; set; }
        public Contact ContactModel { get; set; }
        public BankAccount BankAccountModel { get; set; }
    }
}
