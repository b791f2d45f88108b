/*
 * Invoice with its bank account, vendor, customer and bank transaction as objects, plus the
 * payment state as text.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class InvoiceViewModel : Invoice, IViewModel
    {
        public BankAccountViewModel BankAccount { get; set; }
        public VendorViewModel Vendor { get; set; }
        public VendorViewModel Customer { get; set; }
        public BankTransaction BankTransaction { get; set; }
        public string PayStateName { get; set; }
    }
}
