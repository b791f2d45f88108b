/*
 * Builds a vendor view model from a stored vendor, loading its address, contact and bank account
 * through their services and setting whether the vendor may be edited. Each service call blocks on
 * .Result, so the caller waits and any failure arrives wrapped in an AggregateException.
 */
using WebAppDp.ViewModels;

namespace WebAppDp.Helpers
{
    public static class VendorHelper
    {
        public static VendorViewModel DataToModel(Data.Models.Vendor data)
        {
            bool editable = true;
            var address = new Data.Models.Address();
            var contact = new Data.Models.Contact();
            var bankAccount = new Data.Models.BankAccount();
            var addressService = new bussines.Services.AddressService();
            var contactService = new bussines.Services.ContactService();
            var bankAccountService = new bussines.Services.BankAccountService();
            // An id of zero or below skips the lookup and keeps the new, empty object, so that
            // nested model isn't null.
            if (data.AddressId > 0)
            {
                address = addressService.GetById(data.AddressId).Result;
            }
            if (data.ContactId > 0)
            {
                contact = contactService.GetById(data.ContactId).Result;
            }
            if (data.BankAccountId > 0)
            {
                bankAccount = bankAccountService.GetById(data.BankAccountId).Result;
            }                      

            // Only an exact, case-sensitive match of this name turns editing off; every other
            // vendor stays editable.
            if (data.Name == "Vlastní výroba")
            {
                editable = false;
            }
            var model = new VendorViewModel()
            {
                AddressId = data.AddressId,
                CompanyId = data.CompanyId,
                ContactId = data.ContactId,
                CreatedAt = data.CreatedAt,
                Dic = data.Dic,
                Ico = data.Ico,
                Id = data.Id,
                Name = data.Name,
                Production = data.Production,
                editable = editable,
                BankAccountId = data.BankAccountId,
                AddresModel = address,
                ContactModel = contact,
                BankAccountModel = bankAccount


            };
            return model;
        }
    }
}
