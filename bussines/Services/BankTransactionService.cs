/*
 * Entity service for bank transactions with the default CRUD behaviour.
 */
using Data.Models;

namespace bussines.Services
{
    public class BankTransactionService : BaseService<BankTransaction>
    {
    }
}
