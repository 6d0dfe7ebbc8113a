/*
 * Unlocks from a key string, with a WPF owner Window, and returns a bool.
 */
using System.Windows;

namespace WPFCommonFiles.Interfaces
{
    public interface IProductUnlocker
    {
        bool Unlock(string key, Window owner);
    }
}
