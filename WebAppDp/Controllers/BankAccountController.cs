/*
 * Serves bank accounts: the inherited CRUD endpoints under bankaccount, plus bankaccount/company,
 * which returns the current user's company account. The container injects BankAccountService,
 * which is passed to the base class and also kept in the Service property for the extra endpoint.
 * The mapping assigns each saved account to the caller's company, whatever the request contains.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using bussines.Services;
using Data.Models;
using WebAppDp.Helpers;
using WebAppDp.ViewModels;

namespace WebAppDp.Controllers
{
    [Authorize]
    [RoutePrefix("bankaccount")]
    public class BankAccountController : BaseController<BankAccount, BankAccountViewModel>
    {
        public BankAccountService Service { get; set; }


        public BankAccountController(BankAccountService service) : base(service)
        {
            Service = service;
        }

        [Route("company")]
        public async Task<BankAccount> GetCompanyBankAccount()
        {
            // Returns the data model itself, not a view model, and passes true as the second
            // argument.
            return await Service.GetCompanyBankAccount(IdentityHelper.CurrentUser.CompanyId, true);
        }

        protected override BankAccount ModelToData(BankAccountViewModel model)
        {
            var bankAccount = new BankAccount();
            bankAccount.Id = model.Id;
            // CompanyId is taken from the signed-in user and not from the request, so a posted
            // account always belongs to the caller's company.
            bankAccount.CompanyId = IdentityHelper.CurrentUser.CompanyId;
            bankAccount.NumberPrefix = model.NumberPrefix;
            bankAccount.Number = model.Number;
            bankAccount.BankCode = model.BankCode;
            // A missing IBAN or SWIFT is stored as an empty string rather than null.
            bankAccount.IBAN = model.IBAN ?? string.Empty;
            bankAccount.SWIFT = model.SWIFT ?? string.Empty;

            return bankAccount;
        }

        protected override BankAccountViewModel DataToModel(BankAccount data)
        {
            var model = new BankAccountViewModel();
            model.Id = data.Id;
            model.NumberPrefix = data.NumberPrefix;
            model.Number = data.Number;
            model.BankCode = data.BankCode;
            model.IBAN = data.IBAN;
            model.SWIFT = data.SWIFT;
            return model;
        }
    }
}
