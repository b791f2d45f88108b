/*
 * Bank transaction details: the account number and three symbol strings, all kept as text.
 */
namespace Data.Models
{
    public class BankTransaction : BaseModel
    {
        public string BankAccountNumber { get; set; }
        public string VariableSym { get; set; }
        public string ConstSym { get; set; }
        public string SpecSym { get; set; }
    }
}
