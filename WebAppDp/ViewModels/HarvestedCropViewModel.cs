/*
 * Harvested crop with a unit cost and its crop view model.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class HarvestedCropViewModel : HarvestedCrop, IViewModel
    {
        public float unitCost { get; set; }
        public CropViewModel crop { get; set; }
    }
}
