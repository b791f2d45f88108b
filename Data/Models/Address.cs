/*
 * Address record with street, city, and the Cp and Psc fields, all as text.
 */
namespace Data.Models
{
    public class Address : BaseModel
    {
        public string Street { get; set; }
        public string Cp { get; set; }
        public string City { get; set; }
        public string Psc { get; set; }
    }
}
