using System;

namespace Camtasia.IoC
{
    /// <summary>
    /// Marks a class that the container registers: for the given contract type, or for the class
    /// itself when none is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ComponentAttribute : Attribute
    {
        public Type ContractType { get; }

        public ComponentAttribute()
        {
        }

        public ComponentAttribute(Type contractType)
        {
            ContractType = contractType;
        }
    }
}
