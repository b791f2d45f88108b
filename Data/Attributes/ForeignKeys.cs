/*
 * Attribute for classes or properties carrying a single name, set by the constructor and settable
 * afterward.
 */
using System;

namespace Data.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class ForeignKeys : Attribute
    {
        public ForeignKeys(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
