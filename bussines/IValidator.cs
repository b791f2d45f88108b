/*
 * Declares a validation contract that returns messages for any BaseModel-derived model.
 */
using System.Collections.Generic;
using Data.Models;

namespace bussines
{
    public interface IValidator<T> where T : BaseModel
    {
        IEnumerable<string> Validate(T model);
    }
}
