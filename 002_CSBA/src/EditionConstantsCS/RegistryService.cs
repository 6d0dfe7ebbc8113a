using System;
using Microsoft.Win32;
using CSBA.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace EditionConstantsCS
{
    /// <summary>
    /// Delegate that handles the communication to open first run into
    /// a try catch block for proper output handling of first run process
    /// </summary>
    public delegate void FirstRunLauncherDelegate();

    /// <summary>
    /// Our Wrapper interface to a Registry Key object so we can abstract out the registry
    /// </summary>
    public interface IRegistryKey
    {
        /// <summary>
        /// OpenSubKey instead of the microsoft registry key
        /// </summary>
        /// <param name="name">name of subkey</param>
        /// <param name="writable">writeable or not?</param>
        /// <returns></returns>
        IRegistryKey OpenSubKey(String name, bool writable);
        /// <summary>
        /// getvalue  
        /// </summary>
        /// <param name="name">name of value we are getting</param>
        /// <param name="defaultValue">default value</param>
        /// <returns></returns>
        Object GetValue(string name, object defaultValue);
        /// <summary>
        /// close the key
        /// </summary>
        void Close();
    }
}
