using UnityEngine;

/// <summary>
/// The main screen's special-day button (MainBtnsCtr.SPETrans). A tap while the special-day guide
/// is on moves that guide on.
/// </summary>
public class SpEventButton : MonoBehaviour
{
    public static SpEventButton Instance;
    /// <summary>Set while the special-day guide is made and not yet over.</summary>
    public bool bHasCreateSpG;

    void Awake()
    {
        Instance = this;
    }

    public void OnClick()
    {
        GuideCanvas guide = Commons.Instance.GuideCanvasScript;
        // Block 1 is the special-day guide.
        if (guide != null && guide.byWitchBlock == 1)
            guide.NextStep();
    }
}
