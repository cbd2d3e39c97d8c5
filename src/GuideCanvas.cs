/*
 * Runs a scripted beginner tutorial on a UI canvas. Each numbered step is a method named StepFunc
 * plus the step number, reached through SendMessage; a step shows a text box, plays a voice clip
 * and moves a highlight frame, a pointing finger or a particle marker onto a button it finds in
 * the scene. Commons.Instance.byGuideStep is the shared cursor: NextStep advances it, and
 * InputContent dispatches the matching method. Coroutines delay a step, or poll for panels and
 * objects, before it shows. Progress is saved to the server with CTS_SaveNewbie packets at chosen
 * steps, and the value 210 ends the main tutorial. Shorter SpecialEvent, StudyEvent, CalenderEvent
 * and DataEvent chains take over when byWitchBlock is set to 1 to 4, and byOtherGuideStep counts
 * through them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Protocol;


/// <summary>
/// The step and event methods are found by string name through SendMessage, which only looks at
/// MonoBehaviours on this same GameObject. Renaming one of these methods breaks its lookup without
/// any compile error.
/// </summary>
public class GuideCanvas : MonoBehaviour {
	/// <summary>
	/// Filled by SetContent. The frame holding it is BackFrameObj, which ContentPos places.
	/// </summary>
	public Text ContentTxt;
	/// <summary>
	/// This is the highlight frame. SetTipFramePos copies a target's pivot, size and position onto
	/// its RectTransform, and CancalAni is called whenever the frame is hidden.
	/// </summary>
	public GuideTipFrameAni GuideTipFrameAniScript;
	// 指向箭头
	public Image TipFingerImg;
	// 背景遮罩图片
	public Image BackMaskImg = null;
	public Image ContBackImg = null;
	/// <summary>
	/// Scroll hint placed by SetTipScrollPos. Only StepFunc41 shows it, and CloseOther and CloseAll
	/// hide it.
	/// </summary>
	public Image ScrollTipImg = null;

	/// <summary>
	/// Its worldCamera is switched between the main camera and Commons.Instance.SystemCamera, so
	/// the frame lines up with whichever camera draws the current target.
	/// </summary>
	public Canvas TheCanvas;

	public Image FriendHeadImg;

	/// <summary>
	/// 字符介绍边框
	/// </summary>
	public GameObject BackFrameObj;
	/// <summary>
	/// 点击后的全屏盖子
	/// </summary>
	public GameObject NextMaskObj = null;

	/// <summary>
	/// 点击手指
	/// </summary>
	public GuideClickFinger GCFScript = null;

	public bool bCanIsDataPanel;
	// 说明标志
	public GameObject TiShiParObj = null; 

	/// <summary>
	/// Selects which sequence NextStep drives. 100 is the main StepFunc tutorial, and 1 to 4 are
	/// the special, study, calendar and data chains. The first method of each chain sets its
	/// number, and the last method sets it back to 100.
	/// </summary>
	[HideInInspector]
	public byte byWitchBlock;
	/// <summary>
	/// Position within the current side chain. Each event method raises it, so the next NextStep
	/// calls the following method. For example, after SpecialEvent0 it is 1, and NextStep then
	/// sends SpecialEvent1.
	/// </summary>
	[HideInInspector]
	public byte byOtherGuideStep;

	/// <summary>
	/// Handshake flag. WaitFunc11, 16, 66 and 70 wait frame by frame until it is true, then reset
	/// it to false. In this class only StepFunc15 and WaitFunc69 set it to true, but the field is
	/// public, so outside code can set it too.
	/// </summary>
	[HideInInspector]
	public bool bPanelIsOpen;

	/// <summary>
	/// Set while Step1Wait is pending, so repeated NextStep calls at step 0 start only one delayed
	/// advance.
	/// </summary>
	[HideInInspector]
	public bool bIsWaitingNext;

	/// <summary>
	/// 说明标志粒子
	/// </summary>
	private GameObject tishiPObj;

	private RectTransform tempRTF;

	/// <summary>
	/// Shop button tracked by RepeatPos. Coroutines that declare a local named targetObj hide this
	/// field and leave it unchanged.
	/// </summary>
	private GameObject targetObj;

	/// <summary>
	/// 所有提示文本索引器
	/// </summary>
	private Dictionary<byte, string> Dic_Contents = new Dictionary<byte, string> ();

	// Use this for initialization
	void Start () {
		// Falls back to the main camera only when no camera was assigned to the canvas.
		if (TheCanvas.worldCamera == null) {
			TheCanvas.worldCamera =  GameMain.Instance.m_MainCamera;
		}
		// Below 210 the main tutorial is unfinished: the table maps each step from 0 to
		// shGuideCount-1 to its StepFunc name, and the current step is shown at once. At 210 or
		// above the table stays empty, so InputContent cannot be used then.
		if (Commons.Instance.byGuideStep < 210) {
			string tempstr = string.Empty;
			for (int i = 0; i < Commons.Instance.shGuideCount; i++) {
				tempstr = "StepFunc" + i;
				// Keys are cast to byte, so a shGuideCount above 256 wraps the cast (256 becomes
				// 0), and Add throws on the duplicate key.
				Dic_Contents.Add ((byte)i, tempstr);
			}
			// Puts NextStep on the main tutorial path before the first step runs.
			byWitchBlock = 100;
			InputContent ();
		}
			
	}

	void Update () {

	}

	public void CloseMask() {
		BackMaskImg.gameObject.SetActive (false);
	}

	/// <summary>
	/// 设置文本边框里的内容
	/// </summary>
	/// <param name="Content">Content.</param>
	public void SetContent(string Content) {
		ContentTxt.text = Content;
		// Also re-shows the text frame after a close method has hidden it, so steps only need to
		// call this to make their text visible.
		if (!BackFrameObj.activeSelf) {
			BackFrameObj.SetActive (true);
		}
	}

	/// <summary>
	/// Maps a few current steps to the value sent to the server: 4 to 5, 22 to 23, 36 to 37, 50 to
	/// 51, 61 to 62, and 87 to 210. Any other step sends nothing, and byGuideStep itself is not
	/// changed here.
	/// </summary>
	public void JugmentSaveStep() {
		if (Commons.Instance.byGuideStep == 4) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 5;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		} else if (Commons.Instance.byGuideStep == 22) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 23;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		} else if (Commons.Instance.byGuideStep == 36) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 37;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		} else if (Commons.Instance.byGuideStep == 50) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 51;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		} else if (Commons.Instance.byGuideStep == 61) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 62;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		} else if (Commons.Instance.byGuideStep == 87) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 210;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		} 
	}

	/// <summary>
	/// Restarts the main tutorial at step 0 and hides the click finger. The InputContent call needs
	/// Dic_Contents to have been filled by Start.
	/// </summary>
	public void ReSelectGirl() {
		Commons.Instance.byGuideStep = 0;
		InputContent ();
		GCFScript.gameObject.SetActive (false);
	}

	/// <summary>
	/// Jumps straight to a step and runs its method by name without going through Dic_Contents.
	/// With the default SendMessage options, a step that has no method logs an error.
	/// </summary>
	public void SetStep(byte step) {
		Commons.Instance.byGuideStep = step;
		SendMessage ("StepFunc" + step);
	}

	/// <summary>
	/// Reports whether the text frame is currently shown.
	/// </summary>
	public bool GetBackFrameObj
	{
		get {
			return BackFrameObj.activeSelf;
		}
	}

	/// <summary>
	/// Spawns the hint particle at the target's world position and parents it to the target's
	/// parent at half scale. SetParent keeps that world position because worldPositionStays
	/// defaults to true. tishiPObj holds only the latest instance.
	/// </summary>
	public void CreateTiShiPartical(Transform target) {
		tishiPObj = Instantiate (TiShiParObj);
		tishiPObj.transform.position = target.transform.position;
		tishiPObj.transform.SetParent (target.parent);
		tishiPObj.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
	}

	/// <summary>
	/// Does nothing when no particle was created or it has already been destroyed, because Unity
	/// treats a destroyed object as equal to null.
	/// </summary>
	public void DeleteTiShiPartical() {
		if (tishiPObj != null) {
			Destroy (tishiPObj);
		}
	}

	/// <summary>
	/// Makes the highlight frame cover the target exactly. The pivot is copied first, so the copied
	/// size and world position are measured from the same anchor point on both rectangles.
	/// </summary>
	public void SetTipFramePos(RectTransform target ) {
		RectTransform tiprectTransform = GuideTipFrameAniScript.transform as RectTransform;
		tiprectTransform.pivot = target.pivot;
		tiprectTransform.sizeDelta = target.rect.size;
		tiprectTransform.position = target.position;
		if (!GuideTipFrameAniScript.gameObject.activeSelf) {
			GuideTipFrameAniScript.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Sets the world position, then zeroes local z, so the hint lies flat on the canvas plane
	/// whatever depth the source point had.
	/// </summary>
	public void SetTipScrollPos(Vector3 pos) {
		ScrollTipImg.transform.position = pos;
		ScrollTipImg.transform.localPosition = new Vector3 (ScrollTipImg.transform.localPosition.x, ScrollTipImg.transform.localPosition.y, 0);
		if (!ScrollTipImg.gameObject.activeSelf) {
			ScrollTipImg.gameObject.SetActive (true);
		}
	}

	public void SetTipFingerPos(Vector3 pos) {
		TipFingerImg.transform.position = pos;
		if (!TipFingerImg.gameObject.activeSelf) {
			TipFingerImg.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// The click animation only starts when the finger was hidden. Steps that need it restarted
	/// call StartClickAni themselves afterwards, or hide the finger first, as StepFunc44 does.
	/// </summary>
	public void SetClickFingerPos(Vector3 pos) {
		GCFScript.transform.position = pos;
		if (!GCFScript.gameObject.activeSelf) {
			GCFScript.gameObject.SetActive (true);
			GCFScript.StartClickAni ();
		}
	}

	public void SetCanvasCamera(Camera camera) {
		TheCanvas.worldCamera = camera;
	}

	/// <summary>
	/// Runs the method named for the current step. Throws KeyNotFoundException if the step has no
	/// entry, for example when Start left the table empty at step 210 or above.
	/// </summary>
	public void InputContent() {
		SendMessage (Dic_Contents [Commons.Instance.byGuideStep]);
	}

	/// <summary>
	/// Advances whichever guide is active, then plays the button sound. On the main path (step
	/// below 210 and block 100) it raises the step and dispatches the next one. Otherwise it calls
	/// the chain method built from byWitchBlock and byOtherGuideStep.
	/// </summary>
	public void NextStep() {
		if (Commons.Instance.byGuideStep < 210 && byWitchBlock == 100) {
			// Step 0 is handled separately: the advance to step 1 is delayed by half a second
			// through Step1Wait.
			if (Commons.Instance.byGuideStep > 0) {
				Commons.Instance.byGuideStep++;
				InputContent ();
			} else {
				// A second call made during that wait returns here, before the button sound plays.
				if (bIsWaitingNext) {
					return;
				}
				bIsWaitingNext = true;
				StartCoroutine(Step1Wait());
			}
		}
		else {
			// Also reached with block 100 once the step is 210 or more. No case matches then, so
			// only the sound plays.
			switch (byWitchBlock) {
			case 1:
				SendMessage("SpecialEvent" + byOtherGuideStep);
				break;
			case 2:
				SendMessage("StudyEvent" + byOtherGuideStep);
				break;
			case 3:
				SendMessage("CalenderEvent" + byOtherGuideStep);
				break;
			case 4:
				SendMessage("DataEvent" + byOtherGuideStep);
				break;
			}
		}
		MainAudioSources.Instance.PlayEffectSound(eButtons.botton02);
	}

	/// <summary>
	/// Delays the advance from step 0 to step 1 by half a second, then clears the guard so NextStep
	/// can act again.
	/// </summary>
	IEnumerator Step1Wait() {
		yield return new WaitForSeconds (0.5f);
		Commons.Instance.byGuideStep++;
		InputContent ();
		bIsWaitingNext = false;
	}

	/// <summary>
	/// Places the text frame by its anchors and anchored position. With anchors (0.5, 0) and
	/// position (0, 105), it sits 105 units above the bottom centre; with anchors (0, 0) and
	/// position (430, 105), the offset is measured from the bottom-left corner.
	/// </summary>
	public void ContentPos(Vector3 Pos, Vector2 anchorsMin, Vector2 anchorsMax) {
		RectTransform ContentTransform =  BackFrameObj.transform as RectTransform;
		ContentTransform.anchorMin = anchorsMin;
		ContentTransform.anchorMax = anchorsMax;
		ContentTransform.anchoredPosition = Pos;
	}

	/// <summary>
	/// Hides the guide widgets but turns the back mask on. Steps use it between a click prompt and
	/// the following screen. CancelClicking is called both before and after the finger is hidden.
	/// </summary>
	public void CloseOther() {
		BackMaskImg.gameObject.SetActive (true);
		NextMaskObj.SetActive (false);
		GCFScript.CancelClicking ();
		BackFrameObj.SetActive (false);
		GuideTipFrameAniScript.gameObject.SetActive (false);
		GuideTipFrameAniScript.CancalAni ();
		GCFScript.gameObject.SetActive (false);
		GCFScript.CancelClicking ();
		GCFScript.CancelScroll ();
		ScrollTipImg.gameObject.SetActive (false);
	}

	/// <summary>
	/// Does the same clean-up as CloseOther except that the back mask is hidden too, leaving the
	/// screen clear. Steps that hand control back to the game end with it.
	/// </summary>
	public void CloseAll() {
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (false);
		BackFrameObj.SetActive (false);
		GuideTipFrameAniScript.gameObject.SetActive (false);
		GuideTipFrameAniScript.CancalAni ();
		GCFScript.gameObject.SetActive (false);
		GCFScript.CancelClicking ();
		GCFScript.CancelScroll ();
		ScrollTipImg.gameObject.SetActive (false);
	}

	// 之后的引导内容
	public void StepFunc0()
	{
		// Text-only steps such as this one turn NextMaskObj on, while pointing steps such as 1, 6
		// and 24 turn it off.
		SetContent ("选择一个你中意的女孩，开始和她的故事吧。");
		MainAudioSources.Instance.PlayGuildSound (1);
		Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.SetActive (false);
		Commons.Instance.GuideCanvasScript.BackFrameObj.SetActive (true);
		Commons.Instance.GuideCanvasScript.NextMaskObj.SetActive (true);

		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
	}

	public void StepFunc1 ()
	{
		// GameObject.Find returns null while the girl list does not exist, and the next line would
		// then throw. This step relies on the list already being built.
		GameObject SelectGirl = GameObject.Find("GirlsCanvas(Clone)/Bottom/Missions/ViewPoint/Content/Girl(Clone)");
		SetClickFingerPos (SelectGirl.transform.position);
		GCFScript.StartClickAni ();
		NextMaskObj.SetActive (false);
	}

	public void StepFunc2()
	{
		CloseOther ();
	}

	public void StepFunc3()
	{
		SetContent ("点击<color=#E36280FF>开始游戏</color>");
		MainAudioSources.Instance.PlayGuildSound (2);
		BackMaskImg.gameObject.SetActive (false);
		GameObject StartGameButton = GameObject.Find("GirlsCanvas(Clone)/Center/StartGame/StartGameBtn");

		SetClickFingerPos (StartGameButton.transform.position);
		GCFScript.StartClickAni ();
	}

	public void StepFunc4()
	{
		// Uses CloseAll, so the back mask is off as the flow leaves this screen. JugmentSaveStep
		// sends 5 while the step is 4.
		CloseAll ();
	}

	public void StepFunc5()
	{
		// Switches back to the main camera before anything is placed on the main screen.
		SetCanvasCamera (GameMain.Instance.m_MainCamera);
		SetContent ("hi~我是你的好兄弟，齐浩，别再吐槽我的头像了。要想追到妹子就要认真听我的讲解噢！");
		MainAudioSources.Instance.PlayGuildSound (3);
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.gameObject.SetActive (true);
		GCFScript.CancelClicking ();
	}

	public void StepFunc6()
	{
		SetContent ("看！这里是女孩对你的感情值，到100%的话就可以发生奇妙的事情噢！");
		MainAudioSources.Instance.PlayGuildSound (4);
		GameObject TipTarget = GameObject.Find ("Canvas/TopGroup/Girls/Girl1/guideCont");
		NextMaskObj.SetActive (false);
		SetTipFramePos (TipTarget.transform as RectTransform);
	}

	public void StepFunc7()
	{
		SetContent ("请点击这里的<color=#3bfe52>任务</color>按钮。");
		// Frames the task button's guideCont child and adds a particle marker to the button, which
		// StepFunc9 removes.
		Transform TipTarget = MainBtnsCtr.Instance.MIBtnScript.transform.Find ("guideCont");
		SetTipFramePos (TipTarget as RectTransform);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CreateTiShiPartical (TipTarget.transform);
		MainAudioSources.Instance.PlayGuildSound (5);
	}

	public void StepFunc8()
	{
		CloseOther ();
	}
	public void StepFunc9()
	{
		// Removes the marker from step 7, then waits half a second before framing the mission
		// start button, which is looked up by its full hierarchy path.
		DeleteTiShiPartical ();
		StartCoroutine(WatiFunc9());

	}

	IEnumerator WatiFunc9() {
		yield return new WaitForSeconds (0.5f);
		SetContent ("点击<color=#3bfe52>开始任务</color>吧，这样就能获得感情值，提升女孩的好感噢。");
		MainAudioSources.Instance.PlayGuildSound (6);
		GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/guideCont");
		tempRTF = targetObj.GetComponent<RectTransform> ();
		SetTipFramePos (targetObj.transform as RectTransform);
		ContentPos (new Vector3 (73, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackMaskImg.gameObject.SetActive (false);
	}

	/// <summary>
	/// Only saves progress as 11; nothing is shown or hidden.
	/// </summary>
	public void StepFunc10()
	{
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		packet.value = 11;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
	}
	public void StepFunc11()
	{
		// Clears the screen, and the coroutine waits for bPanelIsOpen before showing the prompt.
		CloseAll ();
		StartCoroutine (WaitFunc11 ());

	}

	IEnumerator WaitFunc11() {
		// Waits frame by frame for the panel flag, then keeps polling until the mission button
		// exists, so the prompt never frames a missing object.
		while (!bPanelIsOpen) {
			yield return null;
		}
		SetContent ("时间就是金钱，点击立即完成，获得感情值。");
		MainAudioSources.Instance.PlayGuildSound (7);

		GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/guideCont");
		while (targetObj == null) {
			yield return null;
			targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/guideCont");
		}
		if (tempRTF == null) {
			tempRTF = targetObj.GetComponent<RectTransform> ();
			
		}
		SetTipFramePos (targetObj.transform as RectTransform);
		ContentPos (new Vector3 (73, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackMaskImg.gameObject.SetActive (false);
		// Reset so that the next waiting step blocks until the panel is reported open again.
		bPanelIsOpen = false;
	}
	public void StepFunc12()
	{
		// System dialogs are drawn by SystemCamera. After a 0.5 second pause, step 13 places the
		// frame on the dialog's confirm button.
		SetCanvasCamera (Commons.Instance.SystemCamera);
		StartCoroutine (WaitFunc12 ());

	}

	IEnumerator WaitFunc12() {
		yield return new WaitForSeconds (0.5f);
		// Moves on to the next step automatically, without any player input.
		NextStep ();
	}

	public void StepFunc13()
	{
		SetContent ("点击确定。");
		GameObject targetObj = GameObject.Find ("SystemCamera/SystemCanvas/SystemMessage/Sure/guideCont");

		tempRTF = targetObj.GetComponent<RectTransform> ();
		SetTipFramePos (targetObj.transform as RectTransform);

		ContentPos (new Vector3 (430, 105, 0), new Vector2 (0.0f, 0.0f), new Vector2 (0.0f, 0.0f));
		MainAudioSources.Instance.PlayGuildSound (8);
	}

	public void StepFunc14()
	{
		// Saves 16 and hides the widgets. StepFunc15 sends 16 again.
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		packet.value = 16;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		CloseOther ();

	}

	public void StepFunc15()
	{
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		packet.value = 16;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		SetCanvasCamera (GameMain.Instance.m_MainCamera);
		// Set before the 2 second wait, so WaitFunc16 (reached through NextStep) passes its check
		// at once, unless something resets the flag in the meantime.
		bPanelIsOpen = true;
		StartCoroutine (WaitFunc15 ());

	}

	IEnumerator WaitFunc15() 
	{
		yield return new WaitForSeconds (2);
		NextStep ();
	}

	public void StepFunc16()
	{
		StartCoroutine (WaitFunc16 ());
	}

	/// <summary>
	/// Waits for bPanelIsOpen, then frames the mission button. Unlike WaitFunc11 it does not poll
	/// for the button, so the button must already exist when the flag is true.
	/// </summary>
	IEnumerator WaitFunc16() {
		while (!bPanelIsOpen) {
			yield return null;
		}
		SetContent ("点击领取。");
		GameObject targetObj = GameObject.Find("MissionCanvas(Clone)/Bottom/Missions/ScrollRect/ViewPoint/Content/Mission(Clone)/Btns/guideCont");

		tempRTF = targetObj.GetComponent<RectTransform> ();
		SetTipFramePos (targetObj.transform as RectTransform);
		ContentPos (new Vector3 (87, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackMaskImg.gameObject.SetActive (false);
		bPanelIsOpen = false;
		MainAudioSources.Instance.PlayGuildSound (9);
	}

	public void StepFunc17()
	{
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		// Only saves progress as 19.
		packet.value = 19;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
	}

	public void StepFunc18()
	{
		SetContent ("效果明显呢，女主对我们的好感又提升了，让我们回房间看看会发生什么吧。");
		MainAudioSources.Instance.PlayGuildSound (10);
		GameObject Target = GameObject.Find("MissionCanvas(Clone)/Bottom/BottomBar/Bar/ReturnBtn/guideCont");
		SetTipFramePos (Target.transform as RectTransform);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackMaskImg.gameObject.SetActive (false);
	}

	public void StepFunc19()
	{
		CloseOther ();
	}

	public void StepFunc20()
	{
		// Works like step 12: switches to SystemCamera, then moves on to step 21 after 0.5
		// seconds.
		SetCanvasCamera (Commons.Instance.SystemCamera);
		StartCoroutine (WaitFunc20 ());
	}

	IEnumerator WaitFunc20() {
		yield return new WaitForSeconds (0.5f);
		NextStep ();
	}


	public void StepFunc21()
	{
		SetContent ("今天就这样，我们到明天看看吧。");
		GameObject targetObj = GameObject.Find ("SystemCamera/SystemCanvas/SystemMessage/Sure/guideCont");

		tempRTF = targetObj.GetComponent<RectTransform> ();
		SetTipFramePos (targetObj.transform as RectTransform);
		ContentPos (new Vector3 (434, 105, 0), new Vector2 (0.0f, 0.0f), new Vector2 (0.0f, 0.0f));
		CloseMask ();
		MainAudioSources.Instance.PlayGuildSound (11);
	}

	public void StepFunc22()
	{
		// JugmentSaveStep sends 23 while the step is 22.
		CloseAll ();
	}

	public void StepFunc23()
	{
		SetCanvasCamera (GameMain.Instance.m_MainCamera);
		SetContent ("我们已经获得了女孩的微聊。");
		MainAudioSources.Instance.PlayGuildSound (12);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackFrameObj.SetActive (true);
		CloseMask ();
		NextMaskObj.gameObject.SetActive (true);
	}

	public void StepFunc24()
	{
		SetContent ("看，点击微聊,主动和她聊天吧。");
		GameObject TipTarget = MainBtnsCtr.Instance.WXBtnScript.gameObject;
		// The frame goes on the Cont/guideCont child, while the particle marker sits on the chat
		// button itself.
		SetTipFramePos (TipTarget.transform.Find("Cont/guideCont") as RectTransform);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		NextMaskObj.gameObject.SetActive (false);
		CreateTiShiPartical (TipTarget.transform);
		MainAudioSources.Instance.PlayGuildSound (13);
	}

	public void StepFunc25()
	{
		CloseOther ();
	}

	public void StepFunc26()
	{
		// Clears the marker left by step 24.
		DeleteTiShiPartical();
		SetContent ("点击这里的白色对话框，选择一个你觉得合适的开场白。选择对话");
		MainAudioSources.Instance.PlayGuildSound (14);
		ContentPos (new Vector3 (403, 13, 0), new Vector2 (0.0f, 0.5f), new Vector2 (0.0f, 0.5f));

		SetClickFingerPos (MicroChatTwoPanel.Instance.MesFrameScript.transform.position);
		// Raises the finger 30 local units above the message frame's position.
		GCFScript.transform.localPosition += new Vector3 (0, 30, 0);
		BackMaskImg.gameObject.SetActive (false);
	}

	public void StepFunc27()
	{
		CloseOther ();
	}

	public void StepFunc28()
	{
		SetContent ("如果选择符合女孩子的心意的话，就会增加感情值,反之的话，就会让女孩子伤心噢，选择一条吧！");
		MainAudioSources.Instance.PlayGuildSound (15);
		RectTransform SendMessageTrans = MicroChatTwoPanel.Instance.MesFrameScript.transform.GetComponent<RectTransform>();
		SetTipFramePos (SendMessageTrans.transform.Find ("guideCont") as RectTransform);
		BackMaskImg.gameObject.SetActive (false);
	}

	public void StepFunc29()
	{
		SetContent ("点击发送，就可以跟心仪的女孩聊天了。");

		// The text that was just set is hidden again, so this step shows only the frame on the
		// send button.
		BackFrameObj.SetActive (false);
		tempRTF = MicroChatTwoPanel.Instance.SendRecivBtnScript.GetComponent<RectTransform> ();
		SetTipFramePos (MicroChatTwoPanel.Instance.SendRecivBtnScript.transform.Find ("guideCont") as RectTransform);
	}

	public void StepFunc30()
	{
		SetContent ("明智的选择，不错噢~");

		NextMaskObj.SetActive (true);
		BackMaskImg.gameObject.SetActive (false);
		BackFrameObj.SetActive (false);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		GuideTipFrameAniScript.gameObject.SetActive (false);
	}

	public void StepFunc31()
	{
		SetContent ("女孩每次回复的时间都是不确定的，你可要耐心等待啊！");

		NextMaskObj.SetActive (true);
		BackMaskImg.gameObject.SetActive (false);
		MainAudioSources.Instance.PlayGuildSound (16);
	}

	public void StepFunc32()
	{
		SetContent ("当然，我们也可以运用一下我们的洪荒之力。点击立即回复，就可以立即得到女孩的回应了。");

		NextMaskObj.SetActive (true);
		ContentPos (new Vector3 (-59, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		MainAudioSources.Instance.PlayGuildSound (17);
	}

	public void StepFunc33()
	{
		// CloseOther hides the text frame and turns the back mask on; SetContent then shows the
		// frame again with new text over the mask.
		CloseOther ();
		SetContent ("让我们继续完成微聊吧。");
		NextMaskObj.SetActive (true);
		MainAudioSources.Instance.PlayGuildSound (18);
	}

	public void StepFunc34()
	{
		CloseAll ();
	}

	public void StepFunc35()
	{
		SetContent ("记得每次都要完成微聊噢，不然是无法推进故事发展的。");
		CloseMask ();
		NextMaskObj.SetActive (true);
		MainAudioSources.Instance.PlayGuildSound (19);
	}

	public void StepFunc36()
	{
		// JugmentSaveStep sends 37 while the step is 36.
		CloseAll ();
	}

	public void StepFunc37()
	{
		// Moves straight on to step 38 in this same call, and NextStep also plays the button
		// sound.
		CloseOther ();
		NextStep ();
	}

	IEnumerator WaitFunc37() {
		yield return new WaitForSeconds (0.5f);
		NextStep ();
	}

	public void StepFunc38()
	{
		SetContent ("快看！现在我们又有女孩的朋友圈了！");
		MainAudioSources.Instance.PlayGuildSound (20);
		NextMaskObj.SetActive (true);
		ContentPos (new Vector3 (84, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CloseMask ();
	}

	public void StepFunc39()
	{
		SetContent ("点击朋友圈，进去看看女孩都说了些什么。");
		MainAudioSources.Instance.PlayGuildSound (21);
		SetTipFramePos (MainBtnsCtr.Instance.PYBtnScript.transform.Find("guideCont") as RectTransform);
		NextMaskObj.SetActive (false);
		ContentPos (new Vector3 (84, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CreateTiShiPartical (MainBtnsCtr.Instance.PYBtnScript.transform);
	}
	public void StepFunc40()
	{
		CloseOther ();
	}

	public void StepFunc41()
	{
		// Looks through the friend-circle entries from index 2 onwards for one whose choose is 0.
		// If none is found (for example, when the list has two or fewer entries, so the loop never
		// runs), steps 42 to 45 are skipped.
		bool bIsPY = false;
		for (int i = 2; i < GameMain.m_GirlBinaryData.Girl_pylist.Count; i++) {
			if (GameMain.m_GirlBinaryData.Girl_pylist [i].choose == 0) {
				bIsPY = true;
				break;
			}
		}
		// Saves 48, clears the screen, sets the step to 46 and runs StepFunc46 directly, so the
		// next NextStep goes to step 47.
		if (!bIsPY) {
			ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
			packet.value = 48;
			ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);

			DeleteTiShiPartical ();
			CloseAll();
			Commons.Instance.byGuideStep = 46;
			StepFunc46 ();
			return;
		}
		DeleteTiShiPartical ();
		SetContent ("这里就是朋友圈啦，可以滑动查看信息。");
		BackMaskImg.gameObject.SetActive (false);
		SetClickFingerPos (FriendCircle.Instance.transform.position);
		SetTipScrollPos (FriendCircle.Instance.transform.position);
		ContentPos (new Vector3 (407, 105, 0), new Vector2 (0.0f, 0.0f), new Vector2 (0.0f, 0.0f));
		// Offsets the finger 300 local units, and the scroll hint 250 local units, to the right of
		// the friend circle's position.
		GCFScript.transform.localPosition += new Vector3(300,0,0);
		ScrollTipImg.transform.localPosition += new Vector3(250,0,0);
		GCFScript.StartClickAni ();
		GCFScript.StartScroll ();
		NextMaskObj.SetActive (true);
		MainAudioSources.Instance.PlayGuildSound (22);
	}

	public void StepFunc42()
	{
		CloseOther ();
		SetContent ("嗯，完成得很好，这里可以查看朋友们给她的评论。");
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (true);
		MainAudioSources.Instance.PlayGuildSound (23);
	}

	public void StepFunc43()
	{
		SetContent ("当然，我们也可以给女孩留评论噢，点击评论按钮。");
		NextMaskObj.SetActive (false);
		// Points at the first message's comment button, so List_FriendMes must hold at least one
		// entry.
		SetClickFingerPos (FriendCircle.Instance.FriendMessagesScript.List_FriendMes[0].FriendBtnsScript.WordBtnObj.transform.position);
		GCFScript.StartClickAni ();
		MainAudioSources.Instance.PlayGuildSound (24);
	}

	public void StepFunc44()
	{
		// Stops and hides the finger first, so the SetClickFingerPos call below finds it hidden
		// and restarts the animation at the new spot.
		GCFScript.CancelClicking ();
		SetContent ("再选择你中意的评论。");
		ContentPos (new Vector3 (0, 47, 0), new Vector2 (0.5f, 0.5f), new Vector2 (0.5f, 0.5f));

		GCFScript.gameObject.SetActive (false);
		SetClickFingerPos (GameObject.Find("GameMainCamera/FriendCircleCanvas(Clone)/FriendCircle/Top/Messages/Mask/Content/Message(Clone)/Btns/DiscussBtn").transform.position);
		GCFScript.StartClickAni ();
		MainAudioSources.Instance.PlayGuildSound (25);
	}

	public void StepFunc45()
	{
		SetContent ("点击发送");
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		SetClickFingerPos (FriendCircle.Instance.PYesndMes.transform.position);
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		// Saves 48, the same value that the skip path in StepFunc41 sends.
		packet.value = 48;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		MainAudioSources.Instance.PlayGuildSound (26);
	}

	public void StepFunc46()
	{
		CloseOther ();
		SetContent ("另外，还可以为女主的朋友圈点赞噢，但是要记得，不是所有的都能点赞，你懂的（手点击点赞按钮）");
		MainAudioSources.Instance.PlayGuildSound (27);
		NextMaskObj.SetActive (true);
	}

	public void StepFunc47()
	{
		SetContent ("让我们完成朋友圈和微聊，将好感值提升到100%吧。有感叹号的，都是可以完成的任务噢。");
		MainAudioSources.Instance.PlayGuildSound (28);
	}

	public void StepFunc48()
	{
		CloseAll ();
	}

	public void StepFunc49()
	{
		SetContent ("已经到100%，让我们回到房间，看看什么发生了吧。");
		NextMaskObj.SetActive (true);
		MainAudioSources.Instance.PlayGuildSound (29);
	}

	public void StepFunc50()
	{
		// JugmentSaveStep sends 51 while the step is 50.
		CloseAll ();
	}

	public void StepFunc51()
	{
		SetContent ("已努力了这么多，现在可以和女孩约会啦。");
		MainAudioSources.Instance.PlayGuildSound (30);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CloseMask ();
		NextMaskObj.SetActive (true);
	}

	public void StepFunc52()
	{
		SetContent ("点击约会，把心仪的女孩约出来吧。");
		MainAudioSources.Instance.PlayGuildSound (31);
		NextMaskObj.SetActive (false);
		BackMaskImg.gameObject.SetActive (false);
		SetTipFramePos (MainBtnsCtr.Instance.PhoneBtnScript.transform.Find("guideCont") as RectTransform);
		CreateTiShiPartical (MainBtnsCtr.Instance.PhoneBtnScript.transform);
		ContentPos (new Vector3 (80, 266, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
	}

	public void StepFunc53()
	{
		CloseOther ();
	}

	public void StepFunc54()
	{
		// Clears the marker left by step 52.
		DeleteTiShiPartical ();
		SetContent ("点击电话按钮，拨通电话。");
		BackMaskImg.gameObject.SetActive (false);
		tempRTF = PhonePanel.Instance.PhonePepoleScript.CallBtnTrans.GetComponent<RectTransform>();
		SetTipFramePos (PhonePanel.Instance.PhonePepoleScript.CallBtnTrans.Find("guideCont") as RectTransform);
		ContentPos (new Vector3 (200, 330, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		MainAudioSources.Instance.PlayGuildSound (32);
	}

	public void StepFunc55()
	{
		
		CloseOther ();
	}

	public void StepFunc56()
	{
		StartCoroutine (WaitFunc56 ());
	}

	/// <summary>
	/// Waits 0.8 seconds before framing the first place entry's button; List_PP must not be empty
	/// by then.
	/// </summary>
	IEnumerator WaitFunc56() {
		yield return new WaitForSeconds (0.8f);
		SetContent ("点击进入公寓周边。");
		BackMaskImg.gameObject.SetActive (false);
		tempRTF = PhonePlaceMainPanel.Instance.PPP1.List_PP [0].NextBtnTrans.GetComponent <RectTransform>();
		SetTipFramePos (PhonePlaceMainPanel.Instance.PPP1.List_PP [0].NextBtnTrans.Find("guideCont") as RectTransform);
		ContentPos (new Vector3 (123, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		MainAudioSources.Instance.PlayGuildSound (33);
	}

	public void StepFunc57()
	{
		SetContent ("点击选择楼下花园。");
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		// Only changes the text and saves 61; the frame stays where step 56 put it.
		packet.value = 61;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		MainAudioSources.Instance.PlayGuildSound (34);
	}

	public void StepFunc58()
	{
		CloseAll ();
	}

	public void StepFunc59()
	{
		SetContent ("这样约会就算完成啦，约会可以提升感情值，还可以解锁写真福利噢。");
		MainAudioSources.Instance.PlayGuildSound (35);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		NextMaskObj.gameObject.SetActive (true);
	}

	public void StepFunc60()
	{
		SetContent ("当然别忘了把其他任务都完成噢，特别是<color=#3bfe52>微聊</color>");
		MainAudioSources.Instance.PlayGuildSound (36);
	}

	public void StepFunc61()
	{
		// JugmentSaveStep sends 62 while the step is 61.
		CloseAll ();
	}

	public void StepFunc62()
	{
		// Clears the screen at once; the prompt follows after 2 seconds.
		CloseOther ();
		StartCoroutine (WaitFunc62 ());
	}

	IEnumerator WaitFunc62() 
	{
		yield return new WaitForSeconds (2f);
		SetContent ("要约会的话，钱是必不可少的，点击打工赚取我们的第一桶金吧。");
		MainAudioSources.Instance.PlayGuildSound (37);
		NextMaskObj.gameObject.SetActive (true);
		BackMaskImg.gameObject.SetActive (false);
	}

	public void StepFunc63()
	{
		CloseOther ();
		StartCoroutine (WaitFunc63 ());
	}

	IEnumerator WaitFunc63() {
		yield return new WaitForSeconds (1f);
		SetContent ("点击打工按钮。");
		ContentPos (new Vector3 (0, 257, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		NextMaskObj.gameObject.SetActive (false);
		SetTipFramePos (MainBtnsCtr.Instance.WKBtnScript.transform.Find("guideCont") as RectTransform);
		BackMaskImg.gameObject.SetActive (false);
		CreateTiShiPartical (MainBtnsCtr.Instance.WKBtnScript.transform);
		MainAudioSources.Instance.PlayGuildSound (38);
	}

	public void StepFunc64()
	{
		CloseOther ();
	}

	public void StepFunc65()
	{
		StartCoroutine (WaitFunc65 ());
		// The particle is removed immediately, while the prompt appears 0.5 seconds later.
		DeleteTiShiPartical ();
	}

	IEnumerator WaitFunc65() {
		yield return new WaitForSeconds (0.5f);
		SetContent ("先从最简单的工作开始做起吧，点击开始工作。");
		ContentPos (new Vector3 (123, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CloseMask ();
		tempRTF = WorkPanel.Instance.WorkMissionsScript.List_WMS [0]._WMBScript.StartWorkBtn.transform.GetComponent<RectTransform> ();
		// The frame goes on the guideCont sibling of the first work mission's start button, so
		// List_WMS must not be empty.
		SetTipFramePos (WorkPanel.Instance.WorkMissionsScript.List_WMS [0]._WMBScript.StartWorkBtn.transform.parent.Find("guideCont") as RectTransform);
		MainAudioSources.Instance.PlayGuildSound (39);
	}

	public void StepFunc66()
	{
		StartCoroutine (WaitFunc66 ());
	}

	/// <summary>
	/// Waits for bPanelIsOpen, stops the frame animation, frames the same start-button area as step
	/// 65, then resets the flag.
	/// </summary>
	IEnumerator WaitFunc66() {
		while (!bPanelIsOpen) {
			yield return null;
		}
		SetContent ("让我们运用洪荒之力，加速完成吧，点击立即完成。");
		GuideTipFrameAniScript.CancalAni ();
		ContentPos (new Vector3 (123, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CloseMask ();
		if (tempRTF == null) {
			tempRTF = WorkPanel.Instance.WorkMissionsScript.List_WMS [0]._WMBScript.StartWorkBtn.GetComponent<RectTransform> ();

		}
		SetTipFramePos (WorkPanel.Instance.WorkMissionsScript.List_WMS [0]._WMBScript.StartWorkBtn.transform.parent.Find("guideCont") as RectTransform);
		bPanelIsOpen = false;
		MainAudioSources.Instance.PlayGuildSound (40);
	}

	public void StepFunc67()
	{
		// Same camera switch as steps 12 and 20, moving on to step 68 after 0.5 seconds.
		SetCanvasCamera (Commons.Instance.SystemCamera);
		StartCoroutine (WaitFunc67 ());
	}

	IEnumerator WaitFunc67() {
		yield return new WaitForSeconds (0.5f);
		NextStep ();
	}

	public void StepFunc68()
	{
		SetContent ("点击确定。");
		GameObject targetObj = GameObject.Find ("SystemCamera/SystemCanvas/SystemMessage/Sure/guideCont");

		tempRTF = targetObj.GetComponent<RectTransform> ();
		SetTipFramePos (targetObj.transform as RectTransform);

		ContentPos (new Vector3 (430, 105, 0), new Vector2 (0.0f, 0.0f), new Vector2 (0.0f, 0.0f));
		MainAudioSources.Instance.PlayGuildSound (8);
	}

	public void StepFunc69()
	{
		
		SetCanvasCamera (GameMain.Instance.m_MainCamera);
		CloseOther ();
		StartCoroutine (WaitFunc69 ());

	}

	IEnumerator WaitFunc69() {
		// After 2 seconds it marks the panel open and advances, so WaitFunc70 in step 70 goes
		// ahead immediately.
		yield return new WaitForSeconds (2);

		bPanelIsOpen = true;
		NextStep ();
	}

	/// <summary>
	/// Sets the step to 69 without dispatching anything and shows a message through CloseOther. The
	/// next NextStep goes to step 70.
	/// </summary>
	public void StepOtherFunc69()
	{
		Commons.Instance.byGuideStep = 69;
		CloseOther ();
		SetContent ("抱歉，主人把宝石花光了，请耐心等待打工完成吧~");
	}

	public void StepFunc70()
	{
		StartCoroutine (WaitFunc70 ());
	}

	IEnumerator WaitFunc70() {
		while (!bPanelIsOpen) {
			yield return null;
		}
		SetContent ("点击领取。");
		ContentPos (new Vector3 (123, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		CloseMask ();
		tempRTF = WorkPanel.Instance.WorkMissionsScript.List_WMS [0]._WMBScript.StartWorkBtn.GetComponent<RectTransform> ();
		SetTipFramePos (WorkPanel.Instance.WorkMissionsScript.List_WMS [0]._WMBScript.StartWorkBtn.transform.parent.Find("guideCont") as RectTransform);
		bPanelIsOpen = false;
		MainAudioSources.Instance.PlayGuildSound (9);
	}

	public void StepFunc71()
	{
		SetContent ("点击返回。");
		tempRTF = WorkPanel.Instance.GuideRturnTrans.GetComponent<RectTransform> ();
		SetTipFramePos (WorkPanel.Instance.GuideRturnTrans as RectTransform);
		MainAudioSources.Instance.PlayGuildSound (43);
	}

	public void StepFunc72()
	{
		CloseOther ();
	}

	public void StepFunc73()
	{
		SetContent ("赚到钱了，给女孩买一份礼物吧。");
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (true);
		MainAudioSources.Instance.PlayGuildSound (44);
	}

	public void StepFunc74()
	{
		CloseOther ();
		StartCoroutine (WaitFunc74 ());
	}

	IEnumerator WaitFunc74() {
		yield return new WaitForSeconds (0.7f);
		SetContent ("点击商店");
		SetTipFramePos (MainBtnsCtr.Instance.ShopButton.transform.Find("guideCont") as RectTransform);
		BackMaskImg.gameObject.SetActive (false);
		CreateTiShiPartical (MainBtnsCtr.Instance.ShopButton.transform);
		MainAudioSources.Instance.PlayGuildSound (45);
	}

	public void StepFunc75()
	{
		CloseOther ();
	}

	public void StepFunc76()
	{
		DeleteTiShiPartical ();
		StartCoroutine (WaitFunc76 ());
	}

	/// <summary>
	/// After 1 second, polls each frame until the shop's clothing button exists, storing it in the
	/// targetObj field for RepeatPos.
	/// </summary>
	IEnumerator WaitFunc76() {
		yield return new WaitForSeconds (1f);
		targetObj = GameObject.Find ("Shop(Clone)/All/Menu/Grid/ClothButton/Button");
		while (targetObj == null) {
			targetObj = GameObject.Find ("Shop(Clone)/All/Menu/Grid/ClothButton/Button");
			yield return null;
		}

		// Places the frame again every 0.3 seconds, starting after 0.3 seconds, so it follows the
		// button if the shop layout moves. Steps 77, 78 and 79 each cancel the repeat.
		InvokeRepeating("RepeatPos",0.3f,0.3f);
		SetContent ("点击服装礼物。");
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		BackMaskImg.gameObject.SetActive (false);

		SetTipFramePos (targetObj.transform as RectTransform);
		MainAudioSources.Instance.PlayGuildSound (46);
	}

	/// <summary>
	/// Reads the field, not a local variable, so it keeps tracking the button stored by WaitFunc76.
	/// </summary>
	void RepeatPos() {
		SetTipFramePos (targetObj.transform as RectTransform);
	}

	public void StepFunc77()
	{
		CancelInvoke ("RepeatPos");
		CloseOther ();
	}

	public void StepFunc78()
	{
		// Cancelled here and again in step 79, so the repeat stops whichever of these steps runs.
		CancelInvoke ("RepeatPos");
		StartCoroutine (WaitFunc78 ());
	}

	IEnumerator WaitFunc78() {
		yield return new WaitForSeconds (1f);
		// Moves on to step 79 automatically after 1 second.
		NextStep ();
	}

	public void StepFunc79()
	{
		CancelInvoke ("RepeatPos");
		SetContent ("点击购买蛋挞");
		StartCoroutine (WaitFunc79 ());
	}

	IEnumerator WaitFunc79() {
		// This local targetObj hides the field, so RepeatPos is unaffected. The loop polls each
		// frame until the buy button exists, then frames it and saves 82.
		GameObject targetObj = GameObject.Find ("Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy/guideCont");
		while (targetObj == null) {
			targetObj = GameObject.Find ("Shop(Clone)/All/ItemCommodity/Grid/Item(Clone)/Buy/guideCont");
			yield return null;
		}


		SetTipFramePos (targetObj.transform as RectTransform);
		BackMaskImg.gameObject.SetActive (false);

		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		packet.value = 82;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		MainAudioSources.Instance.PlayGuildSound (47);
	}

	public void StepFunc80()
	{
		SetContent ("点击返回");
		GameObject targetObj = GameObject.Find ("Shop(Clone)/All/BackButton");
		SetTipFramePos (targetObj.transform as RectTransform);
		MainAudioSources.Instance.PlayGuildSound (43);
	}

	public void StepFunc81()
	{
		CloseOther ();
		StartCoroutine (WaitFunc81 ());
	}

	IEnumerator WaitFunc81() {
		yield return new WaitForSeconds (1f);
		// Moves on to step 82 automatically after 1 second.
		NextStep ();
	}

	public void StepFunc82()
	{
		SetContent ("有了蛋挞，就可以直接送给女孩加好感哦！");
		MainAudioSources.Instance.PlayGuildSound (49);
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (true);
	}

	public void StepFunc83()
	{
		SetContent ("点击背包按钮，让我们找到之前买的蛋挞");
		ContentPos(new Vector3 (0,260,0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
		// Frames the bag button's guideCont and marks the button itself with a particle, which
		// StepFunc85 removes.
		SetTipFramePos (MainBtnsCtr.Instance.BagBtnScript.transform.Find("guideCont") as RectTransform);
		NextMaskObj.SetActive (false);
		CreateTiShiPartical (MainBtnsCtr.Instance.BagBtnScript.transform);
		MainAudioSources.Instance.PlayGuildSound (50);
	}

	public void StepFunc84()
	{
		CloseOther ();
	}

	public void StepFunc85()
	{
		DeleteTiShiPartical ();
		SetContent ("点击赠送蛋挞，可以直接获得好感值噢！");
		MainAudioSources.Instance.PlayGuildSound (51);
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (true);
		ContentPos (new Vector3 (0, 105, 0), new Vector2 (0.5f, 0.0f), new Vector2 (0.5f, 0.0f));
	}

	public void StepFunc86()
	{

		SetContent ("记得要完成微聊，才能开启下一关噢！");
		MainAudioSources.Instance.PlayGuildSound (52);
	}

	public void StepFunc87()
	{
		// Ends the main tutorial locally and on the server with 210 and shows the change-girl
		// button. After this, NextStep no longer takes its main branch.
		Commons.Instance.byGuideStep = 210;
		ProtoMain.CTS_SaveNewbie packet = new ProtoMain.CTS_SaveNewbie ();
		packet.value = 210;
		ManagerScript.Instance.m_ClientNetwork.Send (packet, (int)eSceneID.Common_Scene, (int)eProtLocalCmd.eProtLocalCmd_SaveNewbie, false);
		MainBtnsCtr.Instance.ChangeGirlBtnScript.gameObject.SetActive (true);
		CloseAll ();
	}

	public void SpecialEvent0()
	{
		// Enters block 1. The counter goes from 0 to 1, so the next NextStep calls SpecialEvent1.
		byWitchBlock = 1;
		byOtherGuideStep = 0;
		byOtherGuideStep++;
		SetContent ("今天是个特殊的日子，让我们看看有什么事情发生吧。");
		NextMaskObj.SetActive (true);
		BackMaskImg.gameObject.SetActive (false);
	}

	public void SpecialEvent1()
	{
		// Stores a PlayerPrefs flag under SPGuide and raises the counter to 2. SpecialWait then
		// waits for MainBtnsCtr to exist before framing SPETrans.
		PlayerPrefs.SetInt ("SPGuide", 1);
		byOtherGuideStep++;
		GuideTipFrameAniScript.CancalAni ();
		StartCoroutine (SpecialWait ());
		NextMaskObj.SetActive (false);
	}

	IEnumerator SpecialWait() {
		while (MainBtnsCtr.Instance == null) {
			yield return null;
		}

		SetTipFramePos (MainBtnsCtr.Instance.SPETrans.Find("Cont") as RectTransform);
		CreateTiShiPartical (MainBtnsCtr.Instance.SPETrans);
		BackMaskImg.gameObject.SetActive (false);
	}

	public void SpecialEvent2()
	{
		// Leaves byOtherGuideStep at 2, so another NextStep in block 1 calls SpecialEvent2 again.
		DeleteTiShiPartical ();
		SpEventButton.Instance.bHasCreateSpG = false;
		CloseAll ();
	}

	public void SpecialEvent3()
	{
		// CloseAll runs after SetContent and hides the text frame again, so only NextMaskObj stays
		// visible.
		SetContent ("每个月都会有特别的日子，查看日历，提前做好准备有一定几率解锁福利视频噢。");
		CloseAll ();
		NextMaskObj.SetActive (true);
	}

	public void SpecialEvent4()
	{
		// Returns NextStep to the main path and destroys this whole GameObject, which also stops
		// its coroutines and pending Invoke calls.
		SpEventButton.Instance.bHasCreateSpG = false;
		byWitchBlock = 100;
		Destroy (gameObject);
	}

	public void StudyEvent0()
	{
		// Enters block 2 and leaves the counter at 1 for StudyEvent1.
		byWitchBlock = 2;
		byOtherGuideStep = 0;
		SetContent ("德智体全面发展才能获得女孩的芳心，让我们开始充电学习知识吧");
		MainAudioSources.Instance.PlayGuildSound (53);
		GuideTipFrameAniScript.gameObject.SetActive (false);
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (true);
		byOtherGuideStep++;
	}

	/// <summary>
	/// This method is private, but SendMessage still finds it, because the lookup by name includes
	/// non-public methods.
	/// </summary>
	void StudyEvent1()
	{
		SetContent ("点击开始学习，可以获得能力提升");
		BackMaskImg.gameObject.SetActive (false);
		byOtherGuideStep++;
		MainAudioSources.Instance.PlayGuildSound (55);
	}

	void StudyEvent2()
	{
		SetContent ("约会中会不断出现能力考验，要时常记得提升自己的能力噢！");
		NextMaskObj.SetActive (true);
		byOtherGuideStep++;
		MainAudioSources.Instance.PlayGuildSound (60);
	}

	void StudyEvent3()
	{
		// Returns NextStep to the main path and records StudyNew in PlayerPrefs.
		byWitchBlock = 100;
		PlayerPrefs.SetInt ("StudyNew", 1);

		CloseAll ();
	}

	public void CalenderEvent0()
	{
		// Calendar chain, block 3. Events 0 to 2 each raise the counter by one, so NextStep walks
		// through events 1, 2 and 3 in order.
		byWitchBlock = 3;
		byOtherGuideStep = 0;
		SetContent ("日历可是一个很重要东西哦！");
		GuideTipFrameAniScript.gameObject.SetActive (false);
		BackMaskImg.gameObject.SetActive (false);
		NextMaskObj.SetActive (true);
		byOtherGuideStep++;
		MainAudioSources.Instance.PlayGuildSound (62);
	}

	public void CalenderEvent1()
	{
		SetContent ("日历中显示了每个月重要的日子，那天都会发生特殊事件！");
		byOtherGuideStep++;
		MainAudioSources.Instance.PlayGuildSound (64);
	}

	public void CalenderEvent2()
	{
		SetContent ("记得根据安排提升自己的能力噢。");
		byOtherGuideStep++;
		MainAudioSources.Instance.PlayGuildSound (65);
	}

	public void CalenderEvent3()
	{

		// Ends the calendar chain and records CalendarNew in PlayerPrefs.
		byWitchBlock = 100;
		PlayerPrefs.SetInt ("CalendarNew", 1);
		CloseAll ();
	}

	public void DataEvent0()
	{
		// Data chain, block 4. CloseOther first clears any leftover widgets, then SetContent shows
		// the text frame again.
		byWitchBlock = 4;
		byOtherGuideStep = 0;
		CloseOther ();
		SetContent ("资料界面，可以查看女主的各项资料噢");
		MainAudioSources.Instance.PlayGuildSound (67);
		NextMaskObj.SetActive (true);
		byOtherGuideStep++;
	}

	public void DataEvent1()
	{
		SetContent ("好啦，给你的提示就到这里了，之后怎么追女孩，就靠你自己喽，不懂的话，也可以电话联系我！");
		MainAudioSources.Instance.PlayGuildSound (69);
		byOtherGuideStep++;
	}

	public void DataEvent2()
	{
		// Ends the data chain, restoring block 100 and recording DataNew in PlayerPrefs.
		byWitchBlock = 100;
		PlayerPrefs.SetInt ("DataNew", 1);
		CloseAll ();
	}
}
