/*
 * Crop item with its harvest time also given as a string.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class CropItemViewModel : CropItem, IViewModel
    {
        public string DateHarvestedString { get; set; }
    }
}
