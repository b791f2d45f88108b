/*
 * Entity service for addresses with the default CRUD behaviour.
 */
using Data.Models;

namespace bussines.Services
{
    public class AddressService : BaseService<Address>
    {
    }
}
