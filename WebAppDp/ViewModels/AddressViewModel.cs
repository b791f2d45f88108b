/*
 * View model that reuses every Address member and tags the type as an IViewModel.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class AddressViewModel : Address , IViewModel
    {
    }
}
