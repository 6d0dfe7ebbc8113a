/*
 * Generic contract that pairs a Load call with an AddOns sequence of T.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Services
{
    public interface IAddOnLoader<T>
    {
        IEnumerable<T> AddOns { get; }
        void Load();
    }
}
