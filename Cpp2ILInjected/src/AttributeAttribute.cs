/*
 * Defines an attribute carrying a type and two strings, set through named fields.
 */
using System;

namespace Cpp2ILInjected
{
    public sealed class AttributeAttribute : Attribute
    {
        public Type Type;
        public string RVA;
        public string Offset;

        public AttributeAttribute()
        {
        }
    }
}
