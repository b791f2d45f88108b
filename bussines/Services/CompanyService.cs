/*
 * Entity service for companies with the default CRUD behaviour.
 */
using Data.Models;

namespace bussines.Services
{
    public class CompanyService : BaseService<Company>
    {
    }
}
