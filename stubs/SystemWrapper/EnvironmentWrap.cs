// Stands in for SystemWrapper.EnvironmentWrap of the SystemWrapper package (assembly SystemWrapper).
using System;
using SystemInterface;

namespace SystemWrapper
{
    /// <summary>
    /// Hands on to System.Environment.
    /// </summary>
    public class EnvironmentWrap : IEnvironment
    {
        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }
    }
}
