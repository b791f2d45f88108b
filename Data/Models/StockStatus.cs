/*
 * Quantity and merit for a category id, with no Id or timestamp.
 */
namespace Data.Models
{
    public class StockStatus
    {
        public int CategoryId { get; set; }
        public double Quantity { get; set; }
        public double Merit { get; set; }
    }
}
