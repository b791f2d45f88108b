/*
 * Crop rotation plan carrying its part soil block and crop as view models.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class CrpViewModel : CropRotationPlan, IViewModel
    {
        public PartSoilBlockViewModel partSoilBlock { get; set; }
        public CropViewModel crop { get; set; }
    }
}
