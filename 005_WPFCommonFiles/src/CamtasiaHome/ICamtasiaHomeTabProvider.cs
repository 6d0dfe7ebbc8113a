using System.Collections.Generic;

namespace WPFCommonFiles.CamtasiaHome
{
    /// <summary>
    /// The tabs the home window shows, in order.
    /// </summary>
    public interface ICamtasiaHomeTabProvider
    {
        IEnumerable<ICamtasiaHomeTab> Tabs { get; }
    }
}
