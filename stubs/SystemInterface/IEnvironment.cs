// Stands in for SystemInterface.IEnvironment of the SystemWrapper package (assembly SystemInterface).
using System;

namespace SystemInterface
{
    /// <summary>
    /// The members of System.Environment that the code reads.
    /// </summary>
    public interface IEnvironment
    {
        string GetFolderPath(Environment.SpecialFolder folder);
    }
}
