/*
 * Drives the controls of a 3D denture view with Unity's immediate-mode GUI and passes each choice
 * to the scene's Interface object. Awake and Start set up the wait screen, skins and Interface.
 * InitDenture then loads the three transfer parameters as findings and shows finding 0. While 3D
 * mode is on, OnGUI draws finding selection (patient mode only), gum opacity, head modes, a roots
 * toggle and gum recession. Static fields keep their values between scene loads, so NotifyNewCall
 * resets them and sets bReset, which the next OnGUI pass turns into a head refresh and a gum
 * redraw.
 */
using System;
using System.Collections;
using UnityEngine;


public class DentureControl : DentalConsultDialog {

	public GUISkin defaultGUISkin = null;
	public GUISkin alternativeGUISkin = null;
	public GUIStyle gsPressedButton = null;

	private Interface		myInterface;
	/// <summary>
	/// Index (0 to 2) of the selection button drawn as pressed. Being static, it is reset only
	/// through NotifyNewCall.
	/// </summary>
	static int				iLastResult;
	private GUITexture		gtxWaitScreen 	= null;

	private GUIStyle 	styleButton;		// template style
	private GUIStyle 	styleBox;			// template style
	/// <summary>
	/// Gum recession amount, clamped to 0..1 in OnGUI; the same value is sent for all 32 teeth.
	/// </summary>
	private float 		fGumWeight = 0.0f;
	Texture2D 			textureBGTitle = null;

	/// <summary>
	/// Set by NotifyNewCall and consumed once at the start of the next OnGUI pass.
	/// </summary>
	static bool				bReset 		= false;
	private bool			bUpdateHead = false;			

	private Rect rectSelectionBox 		= new Rect(10,225,150,160);	
	private Rect rectOpacityBox 		= new Rect(10,55,150,165);
	private Rect rectRecessionBox 		= new Rect(-1,55,100,75);
	private int 	iButtonWidth 		= 120;
	private int 	iButtonHeight 		= 30;
	private int 	iFontSize 			= 13;
	/// <summary>
	/// Offsets inside rectSelectionBox; the index matches sLabelsAuswahl and iLastResult.
	/// </summary>
	private int[] 	iYOffsetAuswahl 	= new int[3]{35, 75, 115};
	private string[] sLabelsAuswahl 	= new string[3]{"Befund anzeigen", "Regelversorgung", "Alter. versorgung"};

	private int[] 	iOpacityButtonsYOffset 	= new int[3]{40, 80, 120};
	private string[] sOpacityButtonsLabels 	= new string[3]{"100%", "50%", "0%"};
	/// <summary>
	/// Last opacity sent to Interface. Update compares it with fCurrentOpacity so SetGumOpacity is
	/// called only when the value changes.
	/// </summary>
	private float 	fLastOpacity = 1.0f;
	static float 	fCurrentOpacity = 1.0f;
	/// <summary>
	/// Stays true until the user picks a finding; while it is true, InitDenture does not request a
	/// head update.
	/// </summary>
	static bool 	bInitialCall	 = true;

	private bool 					bShowRoots = true;
	private Mode 					iHeadMode = Mode.BM_InvisibleHead;

	private void Awake() {
		SetWaitScreen();
		textureBGTitle = Global.MakeTexture(Global.bgColorGallery);
		Global.bIn3DScene = true;
	}

	private void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		defaultGUISkin.box.fontSize 	= iFontSize;
		defaultGUISkin.button.fontSize 	= iFontSize;

		gsPressedButton 				= alternativeGUISkin.button;
		gsPressedButton.fontSize 		= iFontSize;

		myInterface 					= (Interface) FindObjectOfType(typeof(Interface));
		InitDenture();
	}

	/// <summary>
	/// Covers the whole screen around the texture's position, e.g. 1024x768 gives
	/// Rect(-512,-384,1024,768). Update calls it every frame, so the inset follows changes of
	/// screen size.
	/// </summary>
	private void SetWaitScreen() {		
		gtxWaitScreen 			= GameObject.Find("warten").GetComponent<GUITexture>();
		gtxWaitScreen.pixelInset= new Rect( 0-(Screen.width  / 2), 0-(Screen.height / 2), Screen.width, Screen.height );
	}
	
	public static void NotifyNewCall() {
		DentureControl.iLastResult 			= 0;
		DentureControl.fCurrentOpacity 		= 1.0f;
		DentureControl.bReset				= true;
	}

	/// <summary>
	/// Needs myInterface and gtxWaitScreen, so it must run after Awake and after the lookup in
	/// Start.
	/// </summary>
	public void InitDenture() {	
		myInterface.SetBefund(TransferParams.param1, TransferParams.param2, TransferParams.param3);
		myInterface.ShowBefund(0);
		gtxWaitScreen.enabled = false;

		if(!bInitialCall)
			bUpdateHead = true;
	}
	
	void Update () {
		Global.CheckOrientation();
		SetWaitScreen();

		if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) == true )  {
			Hide3DVisualization();
		}

		// The opacity buttons only change the static fCurrentOpacity; the gum receives the value
		// here, once per change.
		if(fCurrentOpacity != fLastOpacity) {
			myInterface.SetGumOpacity(0, fCurrentOpacity);
			fLastOpacity = fCurrentOpacity;
		}
	}

	/// <summary>
	/// Fills a 1x1 texture with col; Apply uploads the pixels so the texture can be drawn.
	/// </summary>
	public Texture2D MakeTexture(Color col) {
		Color[] pix = new Color[1 * 1];
		for(int i = 0; i < pix.Length; i++)	pix[i] = col;    
		Texture2D result = new Texture2D(1, 1);
		result.SetPixels(pix);
		result.Apply();
		return result;
	}

	/// <summary>
	/// Only the 180 denture mode sets the first jaw row parameter to 90; every other mode uses 0.
	/// The roots setting is sent again with the mode, and bUpdateHead is cleared so OnGUI does not
	/// repeat the update.
	/// </summary>
	void UpdateHead() {
		float jawFirstRow = 0.0f;
		if(iHeadMode == Mode.BM_180Denture)
			jawFirstRow = 90.0f;
		Debug.Log(iHeadMode.ToString());
		myInterface.SetParamsHead(jawFirstRow, 0.0f, 70.0f, 0.0f);
		myInterface.SetShowToothRoots(bShowRoots);
		myInterface.SetMode((int)iHeadMode);
		bUpdateHead = false;
	}

	private void Hide3DVisualization() {
		Global.SetOff3DMode();
		// An exception from SetMode(0) is swallowed so that Set3DVisualization(false) still runs.
		try {
			myInterface.SetMode(0);
		} catch(Exception) {}
		myInterface.Set3DVisualization(false);
		if(Gui.bImageView) {
			Gallery.initialTouch = true;
		}
	}

	/// <summary>
	/// Waits two frames after ShowBefund before sending the roots setting for the newly shown
	/// finding.
	/// </summary>
	private IEnumerator ShowNewBefundAndRoots(int i, bool bShowRoots) {
		myInterface.ShowBefund(i);
		yield return null;
		yield return null;
		myInterface.SetShowToothRoots(bShowRoots);
	}

	void OnGUI() {
		if(Global.b3dMode == false)	return;

		// Set on reset or while a recession button is held; when true, the weights for all 32
		// teeth are sent again below.
		bool bDrawNewGumStep = false; 

		if(bReset == true) {
			bReset = false;
			iHeadMode = Mode.BM_InvisibleHead;
			bUpdateHead = true;
			fGumWeight = 0.0f;
			bDrawNewGumStep = true;
		}

		// Set denture background color
		this.GetComponent<Camera>().backgroundColor = Global.bgColor3D;
		Global.bDentureReady = true;
		myInterface.Set3DVisualization(true);		
		Global.InitScreenSize();
		GUISizer.BeginGUI(1024f, 768f);

		GUI.skin = defaultGUISkin;
		if(TransferParams.patImg != null) {
			GUI.Label(
					new Rect(Global.fWidth -TransferParams.patImg.width - 5, Global.fHeight-TransferParams.patImg.height-5, TransferParams.patImg.width, TransferParams.patImg.height), 
			          	new GUIContent(string.Empty, TransferParams.patImg)
			);		
		}

		if(TransferParams.bPatMode) {
			GUI.Box(rectSelectionBox, "Auswahl");
			for(int i = 0; i < 3; ++i) {
				// The current choice is drawn pressed and its click result is ignored, so clicking
				// it again changes nothing.
				if(i == iLastResult) {
					GUI.Button(new Rect(rectSelectionBox.x + 15, rectSelectionBox.y + iYOffsetAuswahl[i], iButtonWidth, iButtonHeight), sLabelsAuswahl[i], gsPressedButton);
				} else if(GUI.Button(new Rect(rectSelectionBox.x + 15, rectSelectionBox.y + iYOffsetAuswahl[i], iButtonWidth, iButtonHeight), sLabelsAuswahl[i])){
					iLastResult = i;
					StartCoroutine(ShowNewBefundAndRoots(i, bShowRoots));
					bInitialCall = false;
					bUpdateHead = true;
				}
			}
		}

		GUI.Box(rectOpacityBox, Global.GetLStr("gumOpacity"));
		// Steps through 1.0, 0.5 and 0.0 to match the labels 100%, 50% and 0%. These values are
		// exact in floating point, so the equality test matches the stored opacity.
		float fOpacityStep = 1.0f;
		for(int i = 0; i < 3; ++i) {
			if(fOpacityStep == fCurrentOpacity) {
				GUI.Button(new Rect(rectOpacityBox.x + 15, rectOpacityBox.y + iOpacityButtonsYOffset[i], iButtonWidth, iButtonHeight), sOpacityButtonsLabels[i], gsPressedButton);
			} else if(GUI.Button(new Rect(rectOpacityBox.x + 15, rectOpacityBox.y + iOpacityButtonsYOffset[i], iButtonWidth, iButtonHeight), sOpacityButtonsLabels[i])) {
				fCurrentOpacity = fOpacityStep;
			}
			fOpacityStep -= 0.5f;
		}

		// Built on the first OnGUI pass from GUI.skin and then reused.
		if (styleBox == null) {
			styleBox = new GUIStyle(GUI.skin.GetStyle("box"));
			styleBox.normal.background = textureBGTitle;
			styleBox.normal.textColor = Color.white;
			styleBox.wordWrap = true;
			styleBox.alignment = TextAnchor.MiddleCenter;
		}
		styleBox.fixedWidth 		= Global.fWidth;
		GUIContent labelContent 	= new GUIContent(TransferParams.paramWindowTitle);
		// The width is the screen width. The height follows the wrapped title but is at least 40,
		// and the back button below uses the same height.
		Rect titleLabelRect 		= GUILayoutUtility.GetRect(labelContent, styleBox);
		titleLabelRect.y 			= 0;
		titleLabelRect.height 		= Mathf.Max (40, titleLabelRect.height);
		GUI.Box(titleLabelRect, TransferParams.paramWindowTitle, styleBox);

		if (styleButton == null) {
			styleButton = new GUIStyle(GUI.skin.GetStyle("button"));
			styleButton.normal.textColor 	= Color.white;
			styleButton.imagePosition 		= ImagePosition.ImageLeft;
			styleButton.stretchWidth 		= false;
			styleButton.padding.top 		= 4;
			styleButton.padding.bottom 		= 4;
		}


		Texture2D icBack = Resources.Load("Controls/ic_back") as Texture2D;
		string s = Global.GetLStr("back");
		GUIContent guicontentBack = new GUIContent(s, icBack);
		if (GUI.Button( new Rect(0, 0, 100, titleLabelRect.height), guicontentBack, styleButton)) {
			Hide3DVisualization();
		}

		Texture2D icDentureClosed = Resources.Load("Controls/ic_denture_closed") as Texture2D;
		if(GUI.Button(new Rect(10, Global.fHeight - 50, 45, 45), icDentureClosed)) {	
			iHeadMode 		= Mode.BM_InvisibleHead;
			UpdateHead();
		}

		Texture2D icDenture180 = Resources.Load("Controls/ic_denture_180") as Texture2D;
		if(GUI.Button(new Rect(60, Global.fHeight - 50, 45, 45), icDenture180)) {	
			iHeadMode 		= Mode.BM_180Denture;
			UpdateHead();
		}

		Texture2D icHeadSolid = Resources.Load("Controls/ic_head_solid") as Texture2D;
		if(GUI.Button(new Rect(110, Global.fHeight - 50, 45, 45), icHeadSolid)) {	
			iHeadMode 		= Mode.BM_SolidHead;
			UpdateHead();
		}

		Texture2D icHeadTransparent = Resources.Load("Controls/ic_head_transp") as Texture2D;
		if(GUI.Button(new Rect(160, Global.fHeight - 50, 45, 45), icHeadTransparent)) {	
			iHeadMode 		= Mode.BM_TransparentHead;
			UpdateHead();
		}

		Texture2D icRoots = Resources.Load("Controls/ic_roots") as Texture2D;
		if(GUI.Button(new Rect(210, Global.fHeight - 50, 45, 45), icRoots)) {	
			bShowRoots = !bShowRoots;
			myInterface.SetShowToothRoots(bShowRoots);
		}

		
		float fGumRecessionFactor = 1.0f;

		// receding gum controls
		rectRecessionBox.x = Global.fWidth -110;
		GUI.Box(rectRecessionBox, Global.GetLStr("gumRecession"));
		// RepeatButton returns true in every frame it is held, so the weight changes by deltaTime
		// each frame; holding "-" for 0.5 s raises it by about 0.5, up to 1. "+" lowers it toward
		// 0.
		if(GUI.RepeatButton(new Rect(Global.fWidth - 105, 80, 40, 40), "-")) {
			fGumWeight  = fGumWeight + Time.deltaTime * fGumRecessionFactor;
			fGumWeight 	= Mathf.Min(fGumWeight , 1 );
			bDrawNewGumStep = true;
		}
		if(GUI.RepeatButton(new Rect(Global.fWidth - 55, 80, 40, 40), "+")) {
			fGumWeight  = fGumWeight - Time.deltaTime * fGumRecessionFactor;
			fGumWeight 	= Mathf.Max(fGumWeight , 0 );
			bDrawNewGumStep = true;
		}

		if(bDrawNewGumStep) {
			// Indices 0 to 31 become the codes 11 to 48 through GetFDIForIndex.
			for(int i = 0; i < 32; ++i) {
				myInterface.SetGumWeight(GetFDIForIndex(i), fGumWeight);
			}
		}		

		// Covers a reset, a newly selected finding and InitDenture after a non-initial call.
		if(bUpdateHead == true) {
			UpdateHead();
		}

		GUISizer.EndGUI();
	}

	/// <summary>
	/// Splits the index into groups of 8 and returns group+1 followed by position+1. For example,
	/// 13 gives d=1 and remainder 5, so "26"; 31 gives "48"; 40 would give "51".
	/// </summary>
	private string GetFDIForIndex(int iIndex) {
		int d = 0;
		while(iIndex >= 8) {
			++d;
			iIndex -= 8;
		}
		return string.Empty + (d+1) + (iIndex+1);
	}
}
