/*
 * Stock item with category and measure names, a unit price and crop relation ids as an int array.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class StockItemViewModel : StockItem, IViewModel
    {
        public string categoryName { get; set; }
        public string measureName { get; set; }
        public float priceUnit { get; set; }
        public int[] cropRelation { get; set; }
    }
}
