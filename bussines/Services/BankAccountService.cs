/*
 * Bank account service whose validator makes Put reject invalid accounts. It also passes company
 * account lookups, selected by a boolean flag, to the repository helper.
 */
using bussines.Validators;
using Data.Models;
using Data.Repositories;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class BankAccountService : BaseService<BankAccount>
    {
        public BankAccountService()
        {
            Validator = new BankAccountValidator();
        }

        public async Task<BankAccount> GetCompanyBankAccount(long companyId, bool type)
        {
            return await BankAccountRepository.GetCompanyBankAccount(Repository, companyId, type);
        }
    }
}
