using System;
using System.Collections;
using UnityEngine;

public static class Global
{
    public enum tbPos { Top, Bottom };
	
	// localized string lists
    public static Hashtable languageMain;
    public static Hashtable languageCategory;
    public static Hashtable languageGallery;
    public static Hashtable languageImage;
    public static Hashtable languageMessage;

    // Data class instance
    public static Data data;

    // display width and height
    public static float fWidth;
    public static float fHeight;

    // app name used for window title etc.
    public static string sAppName;

    // app version number
	public static string version = "2.0.3"; // 2.0.3 ios update

    // app features
    public static bool bShow3DButton = true;	// 3d button inside gallery at image?
    public static bool bGermanVersion = true;   // german or dental consult lite
    public static string sUnibillId3DView = "YOUR_UNIBILL_PRODUCT_ID"; // unibill purchase ID

    // Z1 connect buttons, can be disabled in settings
    public static bool bShowZ1ConnectButtons = true;
    public static bool bShowVALVIVEXAd = false;

    public static bool b3dMode = false; // is 3d mode active?
    /// <summary>
    /// OnGUI clears bDentureReady on every 2D frame, and 3D mode hides the menu while it or
    /// bIn3DScene is true.
    /// </summary>
    public static bool bDentureReady = false; // is denture file parsing complete?
    public static bool bIn3DScene = false; // is 3d scene loaded?
    /// <summary>
    /// -1 matches no device orientation, so the first InitStyles call always sets the header width.
    /// </summary>
    private static int orientation = -1;
    public static int toolbarInt = 0; // tabs at the bottom, which is clicked?

    // scrollview search button
    public static int searchMaxCount = 10;

    public static bool bIsiOS = Application.platform == RuntimePlatform.IPhonePlayer; // ios build?

    // toolbar tab indices
    public static int pageHome = -1;
    public static int pageIndex = -1;
    public static int pageSearch = -1;
    public static int pageSettings = -1;
    public static int pageInfo = -1;
    public static int pageHelp = -1;
    /// <summary>
    /// Next free toolbar slot; InitToolbar resets it to 0 before any tabs are added.
    /// </summary>
    private static int iPos = 0; // increase to set index

    // tabbar items
    public static GUIContent[] toolbarContent = null;

    // background color for gallery views
    public static Color bgColorGallery = new Color(0.18f, 0.18f, 0.18f, 1);
    /// <summary>
    /// The other components are given in the 0–1 range, so alpha 255 simply means fully opaque.
    /// </summary>
    public static Color bgColor3D = new Color(202f / 255f, 202f / 255f, 202f / 255f, 255f);

    // level names
    public static string LvlDownloadAssets = "downloadAssets";
    public static string LvlHead = "compudent";
    public static string LvlLoading = "loading";
    public static string LvlGallery = "gallery";

    // adjust height of Info buttons
    public static int iPatImgWidth = 105;
    public static int iPatImgHeight = 200;

    public static float defaultWidth = 2048f; // default screen resolution is width 2048 x height 1536;
    public static float defaultHeight = 1536f; // 2048 x 1536 is expected resolution at 264 dpi, use for aspect ratio calculation

    public static int bottomSpace = 60;  // space for bottom navigation toolbar

    // stylize window title (gallery, info, settings, help)
    public static GUIStyle headerContentStyle = null;

    // display popup message above gallery info, settings...
    public static bool bShowPopupMsg = false;
    public static string sPopupMsg = string.Empty;

    public static bool bBackTo2D = false; // set to true to switch back to 2d
        
    // general functions

	// return a background color
    public static Texture2D MakeTexture(Color col) {

        // A 1x1 texture stretched by GUIStyle gives a solid background colour.
        Color[] pix = new Color[1 * 1];
        for (int i = 0; i < pix.Length; i++)
            pix[i] = col;

        Texture2D result = new Texture2D(1, 1);
        result.SetPixels(pix);
        result.Apply();
        return result;
    }

    // when user successfully completes Z1 login
    public static void SetZ1LoginOk() {
        PlayerPrefs.SetString("z1ok", "1");
    }

    // check if user has logged into Z1 successfully
    public static bool GetZ1LoginOk() {
        return PlayerPrefs.GetString("z1ok") == "1";
    }

    // set visibility of Z1 connect buttons
    public static void SetShowZ1Connect( bool bShow ) {
        if (bShow) {
            PlayerPrefs.SetString("showZ1Connect", "1");
        }
        else {
            PlayerPrefs.SetString("showZ1Connect", "0");
        }
    }

    // switch off 3d mode, back to 2d
    public static void SetOff3DMode() {
        Global.bBackTo2D = true;
        Global.b3dMode = false;
    }

    // get visibility of Z1 connect buttons
    public static bool GetShowZ1Connect() {
        return PlayerPrefs.GetString("showZ1Connect") == "1";
    }

	// create header style (on change of screen orientation)
	public static void InitStyles()
	{
        bool bRecalc = false;
        // Equals compares the DeviceOrientation enum against a boxed int, which never matches, so
        // bRecalc is true on every call.
        if (!Input.deviceOrientation.Equals( Global.orientation ))
        {
            bRecalc = true;
            Global.orientation = (int)Input.deviceOrientation;
        }

        // initialize style for page title header
        if (Global.headerContentStyle == null)
        {
            Global.headerContentStyle = new GUIStyle(GUI.skin.GetStyle("box"));
            Global.headerContentStyle.normal.background = Global.MakeTexture(Global.bgColorGallery);
            Global.headerContentStyle.normal.textColor = Color.white;
            Global.headerContentStyle.wordWrap = true;
            Global.headerContentStyle.alignment = TextAnchor.MiddleCenter;
        }

        if (bRecalc)
        {
            Global.headerContentStyle.fixedWidth = Global.fWidth;
        }
    }

	// detect resolution of current device and save width and height to global variables - always resize to
	// aspect ratio of development device, so untested resolutions don't mess up the layout.
	public static void InitScreenSize() {

        if ( Screen.width > Screen.height ) // landscape
        {
            // Screens no larger than the default in either dimension are used as they are. With
            // ||, only screens larger in both dimensions are scaled down.
            if ( Screen.width <= Global.defaultWidth || Screen.height <= Global.defaultHeight) { // display not bigger than iPad retina, e.g. iPhone 5s, Galaxy S4 etc.
    			Global.fWidth = Screen.width;
    			Global.fHeight = Screen.height;
			}
			else {// display resolution bigger than iPad retina, downscale GUI

                Global.fWidth = Global.defaultWidth;
    			// The width is set to 2048 and the height keeps the screen ratio. Example:
    			// 2560x1600 becomes 2048x1280.
    			Global.fHeight = Global.fWidth * Screen.height / Screen.width;
                
    		}
        }
        else { // portrait
            // In portrait the default dimensions are swapped, so the long side (height) is
            // compared with 2048.
            if ( Screen.width <= Global.defaultHeight || Screen.height <= Global.defaultWidth ) { // display not bigger than iPad retina, e.g. iPhone 5s, Galaxy S4 etc.
                Global.fHeight = Screen.height;
                Global.fWidth = Screen.width;
            }
            else {// display resolution bigger than iPad retina, downscale GUI

                Global.fHeight = Global.defaultWidth;
                // Example: a 1600x2560 screen becomes 1280x2048.
                Global.fWidth = Global.fHeight * Screen.width / Screen.height;
            }
        }
    }

	// add an item to the tool bar
    private static void AddToolBarItem(string title, string img, ref int page) {
        // Each added tab takes the next index, so page indices for hidden tabs stay at -1 and can
        // never match toolbarInt.
        page = Global.iPos;
        Global.toolbarContent[page] = new GUIContent(Global.GetLStr(title), Resources.Load(img) as Texture);
        Global.iPos++;
    }  

	// initialize tool bar tabs, including localized label and image
	public static void InitToolbar() {

		try
		{
			// find if Z1 connect buttons need to be displayed
			Global.bShowZ1ConnectButtons = Global.GetShowZ1Connect();
            
			// set number of toolbar tabs
			if (Global.bShowZ1ConnectButtons && Global.bGermanVersion) {
				// The array size must equal the number of AddToolBarItem calls below: 4 tabs, one
				// more for search and one more for the German version's settings.
				Global.toolbarContent = new GUIContent[6];
			}
			else if (Global.bShowZ1ConnectButtons || Global.bGermanVersion) {
				Global.toolbarContent = new GUIContent[5];
			}
			else {
				Global.toolbarContent = new GUIContent[4];
			}

			// reset toolbar indices to -1
			Global.pageHome = -1;
			Global.pageIndex = -1;
			Global.pageSearch = -1;
			Global.pageSettings = -1;
			Global.pageInfo = -1;
			Global.pageHelp = -1;
			iPos = 0;

			AddToolBarItem("navHome", "Controls/ic_home", ref Global.pageHome);
			AddToolBarItem("index", "Controls/ic_grid", ref Global.pageIndex);
			
			if (Global.bShowZ1ConnectButtons)
				AddToolBarItem("navSearch", "Controls/ic_search", ref Global.pageSearch);
			
			if (Global.bGermanVersion)
				AddToolBarItem("navSettings", "Controls/ic_gear", ref Global.pageSettings);
			
			AddToolBarItem("navInfo", "Controls/ic_info", ref Global.pageInfo);
			AddToolBarItem("navHelp", "Controls/ic_question", ref Global.pageHelp);
		}
		catch (System.Exception ex)
		{
			// A partly filled toolbar is dropped, so no tabs are drawn.
			Debug.Log(ex.Message);
			Global.toolbarContent = null;
		}
	}	

    // load 3d head
    public static void Load3DHead( DentureControl dc ) {

        // Gallery's Show3DButton also calls this before Load3DHead, so it runs twice on that path.
        DentureControl.NotifyNewCall();

        Global.b3dMode = true;
        
        if (!Global.bIn3DScene)
        {
            // Loading the scene by name requires LvlHead to be in the build settings.
            Application.LoadLevel(Global.LvlHead);
        }
        else
        {
            // reload 3d scene
            dc.InitDenture();
        }
    }

	// display the tool bar at its position
    public static void ShowToolbar(tbPos pos )
    {
        if (Global.toolbarContent != null)
        {
            // iOS shows the toolbar only at the bottom and other platforms only at the top; any
            // other combination draws nothing.
            if (Global.bIsiOS && pos == Global.tbPos.Bottom)
            {
                Global.toolbarInt = GUI.Toolbar(new Rect(0f, Global.fHeight - Global.bottomSpace, Global.fWidth, Global.bottomSpace), Global.toolbarInt, Global.toolbarContent);
            }
            else if (!Global.bIsiOS && pos == tbPos.Top)
            {
                Global.toolbarInt = GUILayout.Toolbar(Global.toolbarInt, Global.toolbarContent);
            }
        }
    }

	// read VALVIVEX life context id from preferences
    public static string GetVALVIVEXLifeID() {
        return PlayerPrefs.GetString("cgmlifeid");
    }

	// write VALVIVEX life context id to preferences
    public static void SetVALVIVEXLifeID(string id) {

        PlayerPrefs.SetString("cgmlifeid", id);
    }	

    // get localized string
    public static string GetLStr(string key) {
        return (string)languageMain[key];
    }

	// get localized string: category titles
    public static string GetLCStr(string key) {
        return (string)Global.languageCategory[key];
    }

	// get localized string: gallery titles
    public static string GetLGStr(string key) {
        string str = (string)Global.languageGallery[key];
		// A missing key throws a NullReferenceException here, as do the functions below that trim.
		str = str.TrimEnd('\t'); // [XML] remove trailing tab character, used for word wrapping
		return str;
    }

	// get localized string: image titles
    public static string GetLITitle(string key) {
        string str = (string)Global.languageImage[key + ".Title"];
		str = str.TrimEnd('\t');
		return str;
    }
	
	// get localized string: image descriptions
    public static string GetLIStr(string key) {
        // A missing title or description concatenates as empty, so the result still contains " -
        // ".
        string str = (string)Global.languageImage[key + ".Title"] + " - " + (string)Global.languageImage[key + ".Descr"];
		str = str.TrimEnd('\t');
		return str;
    }
	
	// get localized string: special application messages
    public static string GetLMStr(string key) {
        string str = (string)Global.languageMessage[key];
		str = str.TrimEnd('\t');
		return str;
    }

    // set localized string list
    public static void setLang(Lang lang) {

        // English is the default whenever the system language isn't German.
        Global.languageMain = lang.languageMainEN;
        Global.languageCategory = lang.languageCategoryEN;
        Global.languageGallery = lang.languageGalleryEN;
        Global.languageImage = lang.languageImageEN;
        Global.languageMessage = lang.languageMessageEN;

        string systemLanguage = Application.systemLanguage.ToString();

        // android: get application language setting (not immediately valid on ios, need to wait for a couple seconds)
        if (Application.platform == RuntimePlatform.Android) {
		    var localeObj = new AndroidJavaClass("java/util/Locale").CallStatic<AndroidJavaObject>("getDefault");
		    systemLanguage = localeObj.Call<string>("getLanguage");
        }
        
        // "German" is the Unity SystemLanguage name; "de" is the Java locale code.
        if (systemLanguage == "German" || systemLanguage == "de")
        {
            Global.languageMain = lang.languageMainDE;
            Global.languageCategory = lang.languageCategoryDE;
            Global.languageGallery = lang.languageGalleryDE;
            Global.languageImage = lang.languageImageDE;
            Global.languageMessage = lang.languageMessageDE;
        }

        // app name could be set here
        if (Global.bGermanVersion)
        {
            Global.sAppName = Global.GetLStr("progTitle");
        }
        else
            Global.sAppName = Global.GetLStr("progTitle_dc");

    }

    // checks the device orientation and forces an automatic screen orientation change
    // unity hints that this can lead to permanent orientation swaps (in conjunction with orientation locks in ios apps)
    // we're not using info.plist orientation locks, so this is an alright implementation.
    public static void CheckOrientation() {

        // some devices(MotoX) trigger rotation event when first running the app
        if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
            // Only the four listed orientations are copied; FaceUp, FaceDown and Unknown leave the
            // screen orientation as it is.
            Screen.orientation = ScreenOrientation.LandscapeRight;
        }
        else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else if (Input.deviceOrientation == DeviceOrientation.Portrait) {
            Screen.orientation = ScreenOrientation.Portrait;
        }
        else if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown) {
            Screen.orientation = ScreenOrientation.PortraitUpsideDown;
        }
    }
}
