/*
 * Exception that carries only a message, passed on to the base Exception.
 */
using System;

namespace bussines.Exceptions
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
