/*
 * A company's business record, which BusinessRecordRepository filters by CompanyId, by Income
 * against its type flag and by CreatedAt; other entities are linked only by id.
 */
namespace Data.Models
{
    public class BusinessRecord : BaseModel
    {
        public long CompanyId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CategoryId { get; set; }
        public int MeasureId { get; set; }
        public float Price { get; set; }
        public float Quantity { get; set; }
        public long StockItemId { get; set; }
        public long VendorId { get; set; }
        public long HarvestedItemId { get; set; }
        public bool Income { get; set; }
    }
}
