/*
 * Machinery view model that adds nothing to Machinery.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class MachineryViewModel : Machinery, IViewModel
    {
    }
}
