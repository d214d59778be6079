using UnityEngine;
using System;

// global menus and variables
public class Gui : MonoBehaviour {

    private static string activeGalleryName;

    private Lang lang;

    public static bool bImageView = false; // show image gallery

    public bool bShowLoginDialog = false; // is Z1 login dialog active?
    public bool bLoginCanceled = false; // did user cancel connection establishment?

    public GUISkin skin; // GUI control skin

    // GUI object declarations
    public Home home;
    public Gallery gallery;
    public GalIndex galIndex;
    public Info info;
    public AppHelp help;
    public PatSearch patSearch;
    public Settings settings;
    public VALVIVEXAd valvivexAd;

    public GUIStyle datenschutzStyle; // style of privacy text

    // screen size
    public float width;
    public float height;
    Interface myInterface;

    /// <summary>
    /// Static, so the active gallery is shared by every Gui instance and survives reloading the
    /// scene.
    /// </summary>
    static string activeGallery = null; // name of active image gallery

    static bool bUnibillRegistered = false; // billing handlers are registered once per app run

    private void Start() {

        // set screen layout
        Screen.fullScreen = false;

        // unload unneeded textures / meshes / etc. (needed after asset bundle download)
        GC.Collect();
        Resources.UnloadUnusedAssets();
        
        GUISizer.width = width;
        GUISizer.height = height;
        // resize screen to dvelopment device
        if (Screen.dpi > 250) {
            // This uses the inspector width and height only on high-dpi screens, which are above
            // 250 dpi.
            Screen.SetResolution( (int)width, (int)height, Screen.fullScreen);
        }

        // The language is set only once per component, even if Start runs again.
        if (this.lang == null) {

            // load language strings
            this.lang = GetComponent<Lang>();
            Global.setLang(this.lang);
        }

        // current resource data
        Global.data = GetComponent<Data>();

        this.home = this.gameObject.AddComponent<Home>();
        this.gallery = this.gameObject.AddComponent<Gallery>();
        this.galIndex = this.gameObject.AddComponent<GalIndex>();
        this.info = this.gameObject.AddComponent<Info>();
        this.help = this.gameObject.AddComponent<AppHelp>();
        this.patSearch = this.gameObject.AddComponent<PatSearch>();
        this.settings = this.gameObject.AddComponent<Settings>();
        this.valvivexAd = this.gameObject.AddComponent<VALVIVEXAd>();

        // register the billing handlers
        if (!bUnibillRegistered) {
            Unibiller.onInitialised += UnibillHandler.onInitialised;
            Unibiller.onPurchased += UnibillHandler.onPurchased;
            Unibiller.onCancelled += UnibillHandler.onCancelled;
            Unibiller.onFailed += UnibillHandler.onFailed;
            Unibiller.onTransactionsRestored += UnibillHandler.onTransactionsRestored;
            Unibiller.Initialise();
            bUnibillRegistered = true;
        }

        // initial app features
        if (Global.bGermanVersion) {
            
            Global.bShowVALVIVEXAd = true;
            if (Global.GetZ1LoginOk())
                Global.bShowVALVIVEXAd = false;

            // German version: the search tab follows the saved preference. Other versions never
            // show it.
            Global.bShowZ1ConnectButtons = Global.GetShowZ1Connect();
        }
        else
        {
            Global.bShowVALVIVEXAd = true;
            Global.bShowZ1ConnectButtons = false;
        }

        // This must run after bShowZ1ConnectButtons is set, because the number of tabs depends on
        // it.
        Global.InitToolbar();
    }

    // open image gallery
    public void OpenGallery( string galleryKey, string galleryName ) {
        bImageView = true;
        activeGallery = galleryKey;
        // The next Gallery.Show rebuilds the list for the new key and starts at the first image.
        Gallery.buildImageList = true;

        // save active gallery name separately (simple localization)
        activeGalleryName = galleryName;
    }

    // global popup message 
    private void ShowPopupMsg()
    {
        GUIStyle _gcs = new GUIStyle( GUI.skin.GetStyle("label") );
        _gcs.wordWrap = true;
        _gcs.alignment = TextAnchor.MiddleCenter;

        // The width is at most 500 and otherwise the screen width minus 200 px of margin.
        float fPopupMsgWidth = Mathf.Min(500f, Global.fWidth - 200f);
        float fPopupMsgLeft = Mathf.Max(0f, (Global.fWidth - fPopupMsgWidth)/2f);
        float fPopupMsgHeight = 100f;
        float fPopupMsgTop = Mathf.Max(0f, (Global.fHeight - fPopupMsgHeight)/2f);

        // The message and the OK button each use half of the 100 px height, placed 25 px above and
        // below the centre.
        GUI.Label(new Rect(fPopupMsgLeft, fPopupMsgTop - 25f, fPopupMsgWidth, fPopupMsgHeight / 2f), Global.sPopupMsg, Global.headerContentStyle);

        if (GUI.Button(new Rect(fPopupMsgLeft, fPopupMsgTop + 25f, fPopupMsgWidth, fPopupMsgHeight / 2f), Global.GetLStr("ok")))
        {
            Global.sPopupMsg = string.Empty;
            Global.bShowPopupMsg = false;
        }
    }
    
    // find 3d interface and handle android back button
    private void Update()
    {
        // This searches the scene every frame; the result is null when no Interface exists.
        this.myInterface = (Interface)FindObjectOfType(typeof(Interface));

        // android back button
        if ((!Global.b3dMode) && Input.GetKeyUp(KeyCode.Escape))
        {
            if (Gui.bImageView)
            {
                Gui.bImageView = false; // close gallery view
            }
            else
            {
                Application.Quit(); // close app at start screen
            }
        }
    }

    void OnGUI()
    {   
		// scale and position main GUI for different devices
		GUISizer.BeginGUI(this.width, this.height);
            
        // hide main menu and smart GUI if 3d mode is active
        if (Global.b3dMode)
        {
            // Returning here skips EndGUI, which BeginGUI was supposed to balance.
            if (Global.bDentureReady || Global.bIn3DScene)
            {
                patSearch.SearchDone();
                return;
            }
        }

        // hide 3d viewer, show app menu
        if(this.myInterface != null)
            this.myInterface.Set3DVisualization(false);

        // turned on when denture is finished, so app menu returns when "back" is pressed 
        // and another piece of info is loaded
        Global.bDentureReady = false;

        // set orientation
        Global.CheckOrientation();

        // init fWidth and fHeight based on device gui resolution
        Global.InitScreenSize();
                    
        // init header style for current orientation
        Global.InitStyles();

        GUI.skin = this.skin;
        
        // the app's skin shows no horizontal scrollbar
        GUI.skin.horizontalScrollbar = GUIStyle.none;

        try
        {
            // Camera must be on this object, otherwise the exception is caught and the rest of the
            // frame isn't drawn.
            GetComponent<Camera>().backgroundColor = Global.bgColorGallery;
            
            // popup message
            if (Global.bShowPopupMsg)
            {
                ShowPopupMsg();

            } 
            // 1. show gallery image if gallery view is toggled on
            else if (Gui.bImageView)
            {
                // show gallery image

                this.gallery.Show(activeGallery, activeGalleryName);
            }
            // 2. show home screen if this is the active tab index
            else if (Global.toolbarInt == Global.pageHome)
            {
                // show home screen
                this.home.Show(this);
            }
            // 3. show gallery list screen if this is the active tab index
            else if (Global.toolbarInt == Global.pageIndex)
            {
                // show category buttons
                this.galIndex.Show(this);
            }
            // 4. show help screen if this is the active tab index
            else if (Global.toolbarInt == Global.pageHelp)
            {
                // show help screen
                this.help.Show();                
            }
            // 5. show info screen if this is the active tab index (localization DE/EN)
            else if (Global.toolbarInt == Global.pageInfo)
            {
                // show info screen
                this.info.Show(this);
            }
            // 6. show settings screen if this is the active tab index (upload time, Z1 connect: visibility)
            else if (Global.toolbarInt == Global.pageSettings)
            {
                // show settings screen
                this.settings.Show(this);
            }
            // 7. search for patient via patient-id, birth date, and name
            else if (Global.toolbarInt == Global.pageSearch)
            {
                
                // show patient search screen
                    this.patSearch.Show(this);
            }

            // ad window above the current screen, until one of its buttons closes it
            if (Global.bShowVALVIVEXAd)
            {
                this.valvivexAd.Show();
            }

			// When an exception is thrown, EndGUI is skipped.
			GUISizer.EndGUI();
        }
        catch (Exception ex)
        {
            // debug output in xcode / android device log
            Debug.Log(ex.Message);
        }

    }
}
