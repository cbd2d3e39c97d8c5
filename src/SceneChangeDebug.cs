/*
 * Holds inspector switches for asset loading and test mode, and exposes two of them as static
 * properties through the instance set in Awake. Awake also chooses the logging setup: device debug
 * logging in test mode or when both load switches are on, and editor logging otherwise.
 */
using UnityEngine;

public class SceneChangeDebug : MonoBehaviour {
    /// <summary>
    /// Valid only after Awake has assigned m_instance.
    /// </summary>
    public static bool LoadAssetBundles {
        get { return m_instance.LoadAssetBundlesV; }
    }

    public static bool FoceStreamingResouceLoad {
        get { return m_instance.FoceStreamingLoadV; }
    }

    // Use this for initialization
    void Awake() {
        m_instance = this;
        if(isTestMode) {
            LogManager.Init(true, true, false, LogManager.LogDeviceType.DeviceDebug);
        } else {
            if(FoceStreamingResouceLoad && LoadAssetBundles) {
                LogManager.Init(true, true, false, LogManager.LogDeviceType.DeviceDebug);
            } else {
                LogManager.Init(false, false, false, LogManager.LogDeviceType.Editor);
            }
        }
    }

    public bool LoadAssetBundlesV = true;
    public string VerStr = string.Empty;
    public bool FoceStreamingLoadV = true;
    public bool isTestMode = false;
    public bool isSandBox = false;
    public static SceneChangeDebug m_instance;
    private static SceneChangeDebug my;
}
