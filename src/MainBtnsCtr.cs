/*
 * Holds the main screen's button references in a static Instance that Awake sets, so other code
 * can reach them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The main screen's buttons.</summary>
public class MainBtnsCtr : MonoBehaviour
{
    public static MainBtnsCtr Instance;
    public bool bIsComputeTip;
    public bool bIsGuildChange;
    public InterFReturn ITReturn;
    public Button WXBtnScript;
    public Button PYBtnScript;
    public Button PhoneBtnScript;
    public Button WKBtnScript;
    public Button MIBtnScript;
    public Button BagBtnScript;
    public Button ChangeGirlBtnScript;
    public ShopButton ShopButton;
    public Transform SPETrans;

    void Awake()
    {
        // The last Awake to run replaces Instance, and it stays null until one has run.
        Instance = this;
    }
}
