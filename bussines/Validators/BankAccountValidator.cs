/*
 * Checks a bank account and returns a list of messages, where an empty list means the account
 * passed.
 */
using Data.Models;
using System.Collections.Generic;

namespace bussines.Validators
{
    public class BankAccountValidator : IValidator<BankAccount>
    {
        public IEnumerable<string> Validate(BankAccount model)
        {
            List<string> validations = new List<string>();
            // Foreign accounts skip this completeness check, and the early return means an
            // incomplete account gets no format message.
            if (!model.IsForeign && (string.IsNullOrEmpty(model.Number) || string.IsNullOrEmpty(model.BankCode)))
            {
                validations.Add("Informace o bankovním účtu jsou neúplné.");
                return validations;
            }
            // A null code is skipped, so "0100" passes while "100" fails; this also applies to
            // foreign accounts.
            if(model.BankCode != null && model.BankCode.Length != 4)
            {
                validations.Add("Kód banky má špatný formát.");
            }
            return validations;
        }
    }
}
