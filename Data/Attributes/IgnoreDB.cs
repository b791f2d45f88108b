/*
 * Marker attribute with no members, allowed on properties only.
 */
using System;

namespace Data.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreDB : Attribute
    {
    }
}
