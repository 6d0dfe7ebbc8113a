/*
 * Contract for any object that reports an integer edit rate.
 */
using System.Runtime.CompilerServices;

namespace WPFTimeline.Interfaces
{
    public interface IEditRateProvider
    {
        int GetEditRate();
    }
}
