/*
 * Company record with its name, Ico and Dic as longs, and address and contact linked by id.
 */
namespace Data.Models
{
    public class Company : BaseModel
    {
        public string Name { get; set; }
        public long Ico { get; set; }
        public long Dic { get; set; }
        public long AdderessId { get; set; }
        public long ContactId { get; set; }
    }
}
