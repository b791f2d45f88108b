/*
 * Contact view model that adds nothing to Contact.
 */
using Data.Models;
using WebAppDp.Interfaces;

namespace WebAppDp.ViewModels
{
    public class ContactViewModel : Contact, IViewModel
    {
    }
}
