using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The channel side's prefabs: OFFICIALPlugin's pay choice; and the plugins of other channel builds.</summary>
public static partial class Prefabs
{
    static void RegisterChannel()
    {
        // Shop/PayChoice: GetElement's buttons are close (0), WeChat pay (1) and Alipay (2).
        GameObject choice = Asset("Shop/PayChoice", "PayChoice");
        choice.AddComponent<GetElement>().elements = new[] { "Close", "WeChat", "Alipay" }.Select(n => Add<Button>(choice, n).gameObject).ToArray();
    }

    /// <summary>
    /// A channel plugin (e.g. "BILIBILIPlugin") made through its own Instance, as the channel build
    /// that holds it makes it: it parents itself under ChannelMgr, so ChannelMgr comes first.
    /// </summary>
    public static void CreatePlugin(string name)
    {
        System.Type plugin = typeof(ChannelMgr).Assembly.GetType(name);
        if (plugin == null || !name.EndsWith("Plugin")) return;
        ChannelMgr channelMgr = ChannelMgr.Instance;
        plugin.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null, null);
    }
}
