/*
 * Repository for Address rows, inheriting all CRUD behaviour from BaseRepository.
 */
using System.Data.SqlClient;
using Data.Interfaces;
using Dapper;
using Data.Models;

namespace Data.Repositories
{
    public class AddressRepository : BaseRepository<Address>
    {
    }
}
