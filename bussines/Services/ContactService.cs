/*
 * Entity service for contacts with the default CRUD behaviour.
 */
using Data.Models;

namespace bussines.Services
{
    public class ContactService : BaseService<Contact>
    {
    }
}
