// The effects panel ("Effects/EffectsPanel"): a reward effect whose droplets fly to a target and a
// money counter, a sprite animation, a button with a frame animation and a group that turns grey.
// Its buttons call the effects as a scene's inspector wires them. Sprites and materials are blank
// placeholders.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Prefabs
{
    static void RegisterEffects()
    {
        foreach (string material in new[] { "AlriZa_DefaultETC1-UI-RChannelAsGray", "AlriZa_UI-RChannelAsGray" })
            Resources.Register(material, new Material { name = material });
        GameObject panel = Asset("Effects/EffectsPanel", "EffectsPanel");
        EffectsScene scene = panel.AddComponent<EffectsScene>();

        GameObject reward = Node(panel, "Reward");
        scene.target = Add<BigScale>(reward, "Target");
        scene.target.transform.localPosition = new Vector3(0, 300, 0);
        scene.money = Label(reward, "Money", "100").gameObject.AddComponent<BigScale>();
        scene.money.transform.localPosition = new Vector3(200, 300, 0);
        GameObject fx = Node(reward, "RewardEffect");
        fx.transform.localPosition = new Vector3(0, -300, 0);
        scene.effect = fx.AddComponent<RewardEffect>();
        scene.effect._animator = fx.AddComponent<Animator>();
        scene.effect._animator.AddState(new AnimationClip("Spread", 0.5f));
        for (int i = 0; i < 5; i++)
        {
            RewardEffectPer per = Add<RewardEffectPer>(fx, "Drop" + i);
            per.transform.localPosition = new Vector3(i * 40 - 80, 0, 0);
            per._particleSystem = per.gameObject.AddComponent<ParticleSystem>();
            per._rewardEffect = scene.effect;
        }
        ClickButton(reward, "BtnColor", scene, "ColorDroplets");
        ClickButton(reward, "BtnMove", scene.effect, "StartMove");

        GameObject frames = Node(panel, "Frames");
        scene.frames = Add<UGUISpriteAnimation>(frames, "Anim");
        ClickButton(frames, "BtnLoad", scene, "LoadFrames");
        foreach (string method in new[] { "StartAni", "PlayReverse", "Stop", "Rewind" })
            ClickButton(frames, "Btn" + method, scene.frames, method);

        GameObject button = Node(panel, "BtnFrame");
        BtnFrameCtr ctr = button.AddComponent<BtnFrameCtr>();
        ctr.iconImg = Add<Image>(button, "Icon");
        ctr.iconImg.sprite = Resources.Load<Sprite>("ResBtnAni/ShopAni1");
        ctr.byFrameCount = 4;
        ctr.strAniName = "ShopAni";
        ctr.fAddTime = 0.25f;
        ClickButton(button, "BtnStart", ctr, "StartAni");
        ClickButton(button, "BtnPause", ctr, "PuaseAning");

        GameObject gray = Node(panel, "Gray");
        SetGray setGray = gray.AddComponent<SetGray>();
        BindingFlags hidden = BindingFlags.Instance | BindingFlags.NonPublic;
        typeof(SetGray).GetField("uiImages", hidden).SetValue(setGray, new[] { Add<Image>(gray, "Img1"), Add<Image>(gray, "Img2") });
        typeof(SetGray).GetField("uiRawImages", hidden).SetValue(setGray, new[] { Add<RawImage>(gray, "Raw") });
        ClickButton(gray, "BtnGrey", null, null).onClick.AddPersistentListener(setGray, "SetGrayBy", true);
        ClickButton(gray, "BtnWhite", null, null).onClick.AddPersistentListener(setGray, "SetGrayBy", false);
    }
}

/// <summary>The effects panel's own script, in place of the game's callers of the effects (none is
/// in src/): it hands the reward effect its targets, and starts what a button cannot call directly
/// (a coroutine with a colour, a load with a callback).</summary>
public class EffectsScene : MonoBehaviour
{
    public RewardEffect effect;
    public BigScale target, money;
    public UGUISpriteAnimation frames;

    void Start() { effect.SetPos(target, money); }

    public void ColorDroplets() { effect.StartCoroutine(effect.SetColor(Color.red)); }

    public void LoadFrames()
    {
        frames.FinishCall = () => Debug.Log("sprite animation finished");
        frames.AddSprites(o => Debug.Log("frames loaded: " + string.Join(", ", ((Sprite[])o).Select(s => s.name).ToArray())),
            "SpriteAni/Star1", "SpriteAni/Star2", "SpriteAni/Star3");
    }
}
