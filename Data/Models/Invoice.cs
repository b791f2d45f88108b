/*
 * Company invoice linking vendor, customer and bank transaction by id; its items sit in one CSV
 * string, and payment type and state are booleans.
 */
using System;

namespace Data.Models
{
    public class Invoice : BaseModel
    {
        public long CompanyId { get; set; }
        public int InvoiceNumber { get; set; }
        public int InvoiceType { get; set; }
        public long VendorId { get; set; }
        public long CustomerId { get; set; }
        public long BankTransactionId { get; set; }
        public string InvoiceItemsCSV { get; set; }
        public float TotalCost { get; set; }
        public bool PayType { get; set; }
        public bool PayState { get; set; }
        public DateTimeOffset PayDate { get; set; }
    }
}
