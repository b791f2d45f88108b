/*
 * Uses only the inherited BaseService operations for Machinery records, adding nothing.
 */
using Data.Models;

namespace bussines.Services
{
    public class MachineryService : BaseService<Machinery>
    {
    }
}
