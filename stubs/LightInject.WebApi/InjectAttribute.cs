// Stand-in for LightInject's InjectAttribute: marks a property that the container sets (LightInject's property
// injection sets every public property whose type it can resolve).
using System;

namespace LightInject
{
    [AttributeUsage(AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
    }
}
