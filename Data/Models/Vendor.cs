/*
 * Business partner of a company. BankAccountRepository finds a company's bank account through a
 * vendor whose Production matches its type flag.
 */
namespace Data.Models
{
    public class Vendor : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public long Ico { get; set; }
        public long Dic { get; set; }
        public long AddressId { get; set; }
        public long ContactId { get; set; }
        public long BankAccountId { get; set; }
        public bool Production { get; set; }
    }
}
