/*
 * Links a company's crop to a stock item by their ids.
 */
namespace Data.Models
{
    public class CropRelationship : BaseModel
    {
        public long CompanyId { get; set; }
        public long CropId { get; set; }
        public long StockItemId { get; set; }
    }
}
