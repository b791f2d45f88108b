/*
 * Company bank account: prefix, number and bank code, plus IBAN, SWIFT and a foreign-account flag.
 */
namespace Data.Models
{
    public class BankAccount : BaseModel
    {
        public long CompanyId { get; set; }
        public string NumberPrefix { get; set; }
        public string Number { get; set; }
        public string BankCode { get; set; }
        public string IBAN { get; set; }
        public string SWIFT { get; set; }
        public bool IsForeign { get; set; }
    }
}
