/*
 * Cost plan with its dates as strings, its machinery, stock item, work category and fuel item as
 * view models, and an openStatus flag.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class CostPlanViewModel : CostPlan, IViewModel
    {
        public string DateApplicationString { get; set; }
        public string DateCreateString { get; set; }
        public MachineryViewModel machinery { get; set; }
        public StockItemViewModel stockItem { get; set; }
        public WorkCategoryViewModel workCategory { get; set; }
        public bool openStatus { get; set; }
        public StockItemViewModel fuelItem { get; set; }
    }
}
