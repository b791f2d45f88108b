/*
 * Contact details: email, phone number and fax, all as strings.
 */
namespace Data.Models
{
    public class Contact : BaseModel
    {
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Fax { get; set; }
    }
}
