/*
 * Bank account view model that adds the three transaction symbol strings.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class BankAccountViewModel : BankAccount, IViewModel
    {
        public string ConstSym { get; set; }
        public string VariableSym { get; set; }
        public string SpecSym { get; set; }
    }
}
