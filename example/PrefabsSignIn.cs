using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The sign-in panel ("Sign/SignCanvas"): Signs with one Sign cell per day, the free-video button
/// (it calls the first cell's Vedio), the return button (SignReturn) and the JumpOut/JumpIn
/// clips, whose ends call JumpOver and Click; and the pay-video guide that closing may start.
/// </summary>
public static partial class Prefabs
{
    static void RegisterSignIn()
    {
        GameObject panel = Asset("Sign/SignCanvas", "SignCanvas");
        panel.AddComponent<Canvas>();
        SignCanvas canvas = panel.AddComponent<SignCanvas>();
        canvas._animation = Anim(panel, new AnimationClip("JumpOut", 0.3f, 0.3f, "JumpOver"), new AnimationClip("JumpIn", 0.3f, 0.3f, "Click"));
        canvas.SignsScript = Add<Signs>(panel, "Signs");
        canvas.SignsScript.arr_signs = new Sign[7];
        for (int i = 0; i < 7; i++)
        {
            Sign sign = Add<Sign>(canvas.SignsScript.gameObject, "Day" + (i + 1));
            sign._animation = PressClips(sign.gameObject);
            sign._iconImg = Add<Image>(sign.gameObject, "Icon");
            sign._numberBackImg = Add<Image>(sign.gameObject, "NumberBack");
            sign._numberBackImg.sprite = Resources.Load<Sprite>("Sign/NumberBack");
            sign._countText = Label(sign._numberBackImg.gameObject, "Count");
            sign._doubleText = Label(sign.gameObject, "Double", "双倍");
            sign._signedImg = Add<Image>(sign.gameObject, "Signed");
            sign._signedImg.sprite = Resources.Load<Sprite>("Sign/Signed");
            sign._signedImg.enabled = false;
            sign._dayTxt = Label(sign.gameObject, "Day");
            canvas.SignsScript.arr_signs[i] = sign;
        }
        canvas.FreeVidioBtn = ClickButton(panel, "FreeVidioBtn", canvas.SignsScript.arr_signs[0], "Vedio").gameObject;
        Label(canvas.FreeVidioBtn, "Text", "免费视频");
        Button back = Add<Button>(panel, "ReturnBtn");
        canvas._signReturn = back.gameObject.AddComponent<SignReturn>();
        canvas._signReturn._animation = PressClips(back.gameObject);
        back.onClick.AddPersistentListener(canvas._signReturn, "Click");

        GameObject guide = Asset("Guide/PayVedioGuide", "PayVedioGuide");
        guide.AddComponent<Canvas>();
        Label(guide, "Content", "观看视频也能签到领奖励哦～");
        Add<Button>(guide, "Mask");
    }

    /// <summary>The zero-length Press/Normal clips the scripts play on pointer down and up.</summary>
    static Animation PressClips(GameObject go)
    {
        return Anim(go, new AnimationClip("Press", 0f), new AnimationClip("Normal", 0f));
    }
}
