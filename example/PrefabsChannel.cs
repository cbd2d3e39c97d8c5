using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The channel side's prefabs: OFFICIALPlugin's pay choice.</summary>
public static partial class Prefabs
{
    static void RegisterChannel()
    {
        // Shop/PayChoice: GetElement's buttons are close (0), WeChat pay (1) and Alipay (2).
        GameObject choice = Asset("Shop/PayChoice", "PayChoice");
        choice.AddComponent<GetElement>().elements = new[] { "Close", "WeChat", "Alipay" }.Select(n => Add<Button>(choice, n).gameObject).ToArray();
    }
}
