/*
 * User of a company. Sign-in checks credentials against a Utils.GetHash value and puts CompanyId,
 * Id and the integer Role into token claims.
 */
using Data.Enums;

namespace Data.Models
{
    public class User : BaseModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public UserRole Role { get; set; }
        public int Counter { get; set; }
        public long CompanyId { get; set; }
        public long AddressId { get; set; }
        public long ContactId { get; set; }
    }
}
