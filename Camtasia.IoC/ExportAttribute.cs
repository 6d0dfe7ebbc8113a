using System;

namespace Camtasia.IoC
{
    /// <summary>
    /// Marks a class that the container registers for itself and for every interface it implements,
    /// all served by the one shared instance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ExportAttribute : Attribute
    {
    }
}
