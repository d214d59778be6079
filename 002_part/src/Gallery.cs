using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// Gallery images view
public class Gallery : DentalConsultDialog {
    
    private const int imgWidth = 1024; // image width in px (assets)
    private const int imgHeight = 768; // image height in px
    private const double imgRatio = (double)imgWidth / (double)imgHeight; // image ratio

    // Zoom and swipe variables
    public float minPinchSpeed = 2f; // minimum finger speed for pinch motions
    private float zoomFactor = 1f; // current zoom factor (1 = full screen)

    private Vector2 prevDist = new Vector2(0, 0);
    private Vector2 curDist = new Vector2(0, 0);
    private float speedTouch0;
    private float speedTouch1;
    private float touchDelta;

    private int offsetX = 0; // current offset of displayed image (0 = center)
    private int offsetY = 0; // current offset of displayed image (0 = center)

    private int zoomedWidth = imgWidth; // width of displayed image (resized)
    private int zoomedHeight = imgHeight; // height of displayed image (resized)

    // gallery image list and current index
    private static int pos = 0;
    private static List<Hashtable> listImages;

    private bool showDescr = true; // show image description
    private Vector2 swipeStartPosition = new Vector2(0f, 0f); // swipe start position
    private float swipeStartTime = 0;        // when did swipe start?
    private bool descrShowFlipped = false; // show description if false, hide if true

    private float fTitleHeight = 0f; // height in pixels of page title
    private string galleryName = string.Empty; // which gallery's images are active?
    private bool bShowWaitMsg = false; // show "Please wait..." message to user
    private Texture2D imageTexture;
    private string sOldImageFile = string.Empty; // filename of active image

    public static bool buildImageList = true; // is the img list rebuilt?
    public static bool initialTouch = true;   // used to check if primary touch occurs before the image is switched (in ShowImage)

    // switch to next gallery image
    private void NextImage() {
        Debug.Log("next");
        if (pos == listImages.Count - 1) {
            pos = 0;
        } else {
            pos++;
        }
    }

    // switch to prev gallery image
    private void PrevImage() {
        if (pos == 0)
        {
            pos = listImages.Count - 1;
        }
        else
        {
            pos--;
        }
    }
 
    // comparison function: sort by image file name
    private static Comparison<Hashtable> compareByImageFile = delegate (Hashtable p1, Hashtable p2)
    {
        return ((string)p1["img"]).CompareTo((string)p2["img"]);
    };

    // Display image and process touch input (zoom, swipe, tap)
    private void ShowImage( string imageFile ) {

        // calculate image resize factor for current screen resolution
        double fResizeFactor = Global.fWidth / imgWidth;
        // Width-limited by default; when the screen is wider than a 4:3 image at the current
        // height, height limits instead. Example: a 2048x1536 screen gives 2.0 either way, a
        // 2048x1200 screen gives 1200/768 = 1.5625.
        if ( Global.fWidth > ( (int)( Global.fHeight*imgRatio ) ) )
        {
            fResizeFactor = Global.fHeight / imgHeight;
        }
        int iResizedWidth = (int)( fResizeFactor * imgWidth ); // resized width of original image
        int iResizedHeight = (int)( fResizeFactor * imgHeight ); // resized height of original image

        // first call: load image from assets, save to Texture2D object
        if ( this.imageTexture == null || this.sOldImageFile != imageFile ) { 

            // The image is stored as a TextAsset so that LoadImage can decode its raw bytes; a
            // missing resource makes theTextAsset null and the next lines throw.
            TextAsset theTextAsset = (TextAsset)Resources.Load("Gallery/"+imageFile, typeof(TextAsset));
            // The previous image's texture is released before the next one is made.
            if (this.imageTexture != null)
                Destroy(this.imageTexture);
            // LoadImage replaces the size given here with the decoded image's own size.
            this.imageTexture = new Texture2D(Gallery.imgWidth,Gallery.imgHeight);
            imageTexture.LoadImage(theTextAsset.bytes);
            this.sOldImageFile = imageFile;
        }

        // handle touch input
        if (Input.touchCount == 0)
            initialTouch = false;

        // initialTouch stays true until one frame passes with no finger down, so a touch still
        // held from the previous screen can't swipe or zoom here.
        if (!initialTouch && Input.touchCount > 0) { // make sure that the first touch is a tap, not a swipe

            // zoom with two fingers
            if (Input.touchCount == 2 &&
                Input.GetTouch(0).phase == TouchPhase.Moved &&
                Input.GetTouch(1).phase == TouchPhase.Moved) { 

                curDist = (Input.GetTouch(0).position) - (Input.GetTouch(1).position);
                // The previous finger positions come from subtracting each touch's deltaPosition,
                // so touchDelta is the change in finger spread during this frame.
                prevDist = ((Input.GetTouch(0).position) - (Input.GetTouch(0).deltaPosition)) - ((Input.GetTouch(1).position) - (Input.GetTouch(1).deltaPosition));
                touchDelta = curDist.magnitude - prevDist.magnitude;
                // deltaTime can be zero on some frames, which makes the speed infinite or NaN;
                // infinite speed still passes the threshold.
                speedTouch0 = (Input.GetTouch(0).deltaPosition).magnitude / (Input.GetTouch(0).deltaTime);
                speedTouch1 = (Input.GetTouch(1).deltaPosition).magnitude / (Input.GetTouch(1).deltaTime);

                // change zoom factor
                if ((speedTouch0 > minPinchSpeed) || (speedTouch1 > minPinchSpeed)) {
                    // 120 px of spread change adds 1 to the zoom, so spreading the fingers 60 px
                    // apart goes from 1.0 to 1.5.
                    zoomFactor = zoomFactor + (touchDelta / 120f);

                    // zoom factor can't be smaller than 1
                    if (zoomFactor < 1f)
                        zoomFactor = 1f;
                }

                // resize displayed image
                zoomedWidth = (int)(iResizedWidth * zoomFactor);
                // The zoomed size is based on the screen-fitted size, not on the asset size.
                zoomedHeight = (int)(iResizedHeight * zoomFactor);
            }
            // pan with one finger
            else if ((Input.touchCount == 1) &&
                     (Input.GetTouch(0).phase == TouchPhase.Moved)) { 
                // Below 1 the zoom is clamped back to 1, so this branch only pans a zoomed-in
                // image.
                if (zoomFactor != 1f) { // only move image if zoom factor is greater than 1

                    // move image
                    offsetX = offsetX + (int)(Input.GetTouch(0).deltaPosition.x);
                    offsetY = offsetY - (int)(Input.GetTouch(0).deltaPosition.y);
                }
            }
            // end of single touch: swipe or tap?
            else if ((Input.touchCount == 1) &&
                     (Input.GetTouch(0).phase == TouchPhase.Ended)) { 

                // The 100 px threshold means a short drag at zoom 1 neither switches images nor
                // toggles the description.
                if ( zoomFactor == 1f ) { // only process swipe if image isn't zoomed

                    // horizontal swipe to left or right?
                    if ( Input.GetTouch(0).position.x - this.swipeStartPosition.x > 100f ) {
                        PrevImage();
                    }
                    else if ( Input.GetTouch(0).position.x - this.swipeStartPosition.x < -100f ) {
                        NextImage();
                    }
                }

                // simple tap: flip visibility of image description
                if ( Mathf.Abs( Input.GetTouch( 0 ).position.x - this.swipeStartPosition.x ) < 25f &&
                     Mathf.Abs( Input.GetTouch( 0 ).position.y - this.swipeStartPosition.y ) < 25f &&
                     Time.time - this.swipeStartTime < 8f ) {

                    // Taps within 150 px of the left or right edge are ignored here, leaving that
                    // area to the 70 px wide nav buttons.
                    if ( Input.GetTouch( 0 ).position.x > 150f &&
						Input.GetTouch( 0 ).position.x < (Global.fWidth - 150f) &&
                         this.descrShowFlipped == false ) {
                            this.showDescr = !this.showDescr;
                    }
                }

                // Ended may be reported on more than one frame, so this flag allows only one
                // toggle per touch until the next Began clears it.
                this.descrShowFlipped = true; 

                // The end point becomes the new start so that a repeated Ended frame measures zero
                // distance and can't trigger a second swipe.
                this.swipeStartPosition = Input.GetTouch( 0 ).position; // save swipe start position
                this.swipeStartTime = Time.time; // save time swipe started
            }
            // begin of single touch
            else if ( Input.touchCount == 1 && 
                      Input.GetTouch( 0 ).phase == TouchPhase.Began ) {

                this.swipeStartPosition = Input.GetTouch( 0 ).position; // save swipe start position
                this.swipeStartTime = Time.time; // save time swipe started
                this.descrShowFlipped = false; // reset flipping of image description
            }
        }

        // handle pan and zoom
        if ( this.zoomFactor == 1f ) {

            // reset pan and zoom setting to zero if image isn't zoomed in
            this.offsetX = 0;
            this.offsetY = 0;
            // These are reset to the asset size rather than the fitted size; the zoomed branch
            // recalculates them on the next two-finger move.
            this.zoomedWidth = imgWidth;
            this.zoomedHeight = imgHeight;

            // calculate visible image size
            int visibleWidth = 0;
            int visibleHeight = 0;
            double screenRatio = (double)Global.fWidth / (double)Global.fHeight;
            
            // entire image is visible
            if (screenRatio == imgRatio) { 

                // This exact floating-point comparison only matches screens with a true 4:3 ratio;
                // other ratios fall into the letterbox branches.
                visibleWidth = (int)Global.fWidth;
                visibleHeight = (int)Global.fHeight;
            }
            // image width is cropped
            else if (screenRatio < imgRatio) { 
            
                visibleWidth = (int)(Global.fWidth);
                visibleHeight = (int)(Global.fWidth / imgRatio);
                // Letterbox: the image spans the full width and is centred vertically. Example:
                // 1000x1000 gives a height of 750 and an offsetY of 125.
                this.offsetY = ((int)(Global.fHeight) - visibleHeight) / 2;
            }
            // image height is cropped
            else if (screenRatio > imgRatio) { 

                visibleHeight = (int)(Global.fHeight);
                visibleWidth = (int)(imgRatio * Global.fHeight);
                // Pillarbox: the image spans the full height and is centred horizontally. Example:
                // 2000x768 gives a width of 1024 and an offsetX of 488.
                this.offsetX = ((int)(Global.fWidth) - visibleWidth) / 2;
            }

            Rect rect = new Rect(this.offsetX, this.offsetY, visibleWidth, visibleHeight);
            GUI.DrawTexture(rect, this.imageTexture, ScaleMode.StretchToFill, true, 1f);
        }
        else { // draw zoomed image and limit pan

            // width of zoomed image minus width of current resolution
            double texOffsetX = (double)this.zoomedWidth - (double)Global.fWidth;
            // Half of this excess is the distance the centred image reaches past each screen edge.
            double texOffsetY = (double)this.zoomedHeight - (double)Global.fHeight; 

            // calculate current image coordinates
            int x = ((int)(texOffsetX * -1d / 2d)) + this.offsetX;
            // A centred zoomed image starts at -excess/2; offsetX and offsetY shift it from that
            // centre.
            int y = ((int)(texOffsetY * -1d / 2d)) + this.offsetY;

            // limit pan

            if ( x > 0 ) { // image doesn't fill whole screen horizontally
                // This clamps the left edge of the image to the left edge of the screen.
                this.offsetX = (int)(texOffsetX / 2d);
            }
            else if ( ( x * -1 + Global.fWidth ) > this.zoomedWidth ) { // image area is too far to left
                // This clamps the right edge of the image to the right edge of the screen.
                this.offsetX = (int)( (Global.fWidth - this.zoomedWidth) / 2f );
            }

            if (y > 0) { // image doesn't fill whole screen vertically
                this.offsetY = (int)(texOffsetY / 2d);
            }
            else if ((y * -1 + Global.fHeight) > this.zoomedHeight) { // image area is too far to bottom
                this.offsetY = (int)((Global.fHeight - this.zoomedHeight) / 2f);
            }

            // This overrides the clamps above so that an image smaller than the screen stays
            // centred.
            if ( this.zoomedWidth < Global.fWidth ) { // if image is zoomed far enough out, just center it horizontally
                this.offsetX = 0;
            }
            if ( this.zoomedHeight < Global.fHeight ) { // if image is zoomed far enough out, just center it vertically
                this.offsetY = 0;
            }

            // recalculate image coordinates after limiting pan
            x = ( (int)( texOffsetX * -1d / 2d ) ) + this.offsetX;
            // Recalculated from the clamped offsets, so the drawn rect never shows a gap while the
            // image covers the screen.
            y = ( (int)( texOffsetY * -1d / 2d ) ) + this.offsetY;

            Rect rect = new Rect(x, y, this.zoomedWidth, this.zoomedHeight);
            GUI.DrawTexture(rect, this.imageTexture, ScaleMode.StretchToFill, true, 1f);
        }
    }

    // build list of images
    private void GetImageList( string activeGallery ) {

        // A new list resets to the first image and requires a fresh touch before gestures take
        // effect.
        pos = 0;
        initialTouch = true;
        listImages = new List<Hashtable>();

        // add the images of the selected gallery to list
        foreach ( DictionaryEntry entry in Global.data.img ) {

            Hashtable place = (Hashtable)entry.Value;

            // Only entries whose "parent" equals the active gallery key are kept; an empty gallery
            // leaves the list empty, and Show then draws nothing.
            if ( (string)place["parent"] == activeGallery)
                listImages.Add( place );
        }

        // sort list by [img] value
        listImages.Sort(compareByImageFile);

        // The list is rebuilt only when OpenGallery sets this flag again, not on every OnGUI call.
        Gallery.buildImageList = false;
    }

    // Next and previous buttons
    private void ShowNavButtons() {

        // if active gallery has more than one image, display prev / next buttons
        if ( listImages.Count > 1 ) {

			// The label style draws the textures with no button background.
			GUIStyle nav_button_style = new GUIStyle(GUI.skin.GetStyle("label"));

            // Next-button
            if ( pos < listImages.Count        - 1) {
                Texture btn_forward = Resources.Load("Controls/btn_forward") as Texture;
				if( GUI.Button(new Rect(Global.fWidth - 70f, Global.fHeight / 2f - 35f, 70f, 70f), btn_forward, nav_button_style)) {
					NextImage();
				}
            }
            // Previous-button
            if ( pos > 0 ) {
                Texture btn_back = Resources.Load("Controls/btn_back") as Texture;
				if( GUI.Button(new Rect(0, Global.fHeight / 2f - 35f, 70f, 70f), btn_back, nav_button_style)) {
					PrevImage();
				}
            }
        }
    }

    // 3d button on image
    private void Show3DButton() {

        // Images without a "param3d" entry get no 3D button.
        string d3 = (string)listImages[pos]["param3d"];
        if (d3 == null)
            return;

        Texture2D tex3d = Resources.Load("Logo/3d") as Texture2D;
        // The button is still drawn when bShow3DButton is false, but clicks then do nothing.
        if ((GUI.Button(new Rect(Global.fWidth - 100f, 0, 100f, this.fTitleHeight), tex3d)) && (Global.bShow3DButton)) {
            
            // transfer mode
            TransferParams.Clear();
            // The 3D view receives this fixed prefix followed by the image's 3D parameter.
            string d3Transfer = "6|0||";
            TransferParams.param1 = d3Transfer + d3;
            TransferParams.paramWindowTitle = this.galleryName + " - " + Global.GetLITitle((string)listImages[pos]["text"]);
            TransferParams.bPatMode = false;

            DentureControl.NotifyNewCall();

            // The wait message appears only when a new scene has to be loaded; inside the 3D scene
            // the denture is reinitialised in place.
            if (!Global.bIn3DScene)
                this.bShowWaitMsg = true;

            Global.Load3DHead(GetComponent<DentureControl>());

            // switch to 3d mode
            Global.b3dMode = true;
        }
    }

    // Image title and description
    private void ShowDescription() {

        if (this.showDescr) {
            GUIStyle _gcs = new GUIStyle(GUI.skin.GetStyle("box"));
            _gcs.wordWrap = true;
            _gcs.fixedWidth = Global.fWidth;
            _gcs.alignment = TextAnchor.MiddleCenter;
            _gcs.padding.top = 8;
            _gcs.padding.bottom = 8;
            _gcs.fontSize = 18;

            string description = Global.GetLIStr((string)listImages[pos]["text"]);
            GUIContent _gc = new GUIContent(description);
            // GetRect measures the wrapped text height at full screen width, so the box grows with
            // the length of the description.
            Rect _r = GUILayoutUtility.GetRect(_gc, _gcs);
            // This pins the box to the bottom edge of the screen, whatever its height.
            _r.y = Global.fHeight - _r.height;
            GUI.Box(_r, description, _gcs);
        }
    }

    // Back button with back icon and localized "Back" text in title bar
    private void ShowBackButton() {
        GUIStyle _bs = new GUIStyle(GUI.skin.GetStyle("button"));
        _bs.imagePosition = ImagePosition.ImageLeft;
        _bs.alignment = TextAnchor.MiddleCenter;

        Texture2D img = Resources.Load("Controls/ic_back") as Texture2D;       

        string backText = Global.GetLStr("back");
        GUIContent _bc = new GUIContent(backText, img);
        // Title height comes from ShowGalleryName, so on the very first frame it is 0 and the
        // button has no height.
        if (( GUI.Button(new Rect(0f, 0f, 100f, this.fTitleHeight), _bc, _bs) )) {
            Gui.bImageView = false;
        }
    }

    // display title of active gallery
    private void ShowGalleryName() {
        GUIStyle _gcs = new GUIStyle(GUI.skin.GetStyle("box"));
        _gcs.wordWrap = true;
        _gcs.fixedWidth = Global.fWidth;
        _gcs.alignment = TextAnchor.MiddleCenter;
                
        GUIContent _gc = new GUIContent(this.galleryName);

        Rect _r = GUILayoutUtility.GetRect( _gc, Global.headerContentStyle );
        _r.y = 0;
        // The title bar is at least 40 px high; the back and 3D buttons use this same height.
        this.fTitleHeight = Mathf.Max(40f, _r.height);
        _r.height = this.fTitleHeight;

        GUI.Box(_r, this.galleryName, Global.headerContentStyle);
    }

    // display image and navigation aids for current index
    public void Show(string activeGallery, string paramGalleryName ) {

        this.galleryName = paramGalleryName;

        if ( buildImageList ) {
            GetImageList(activeGallery);
        }

        // The check guards against an empty list and against a pos left over from a longer list.
        if ( listImages.Count > pos ) {

            // show image
            ShowImage( (string)listImages[pos]["img"] );

            // show gallery name
            ShowGalleryName();

            // show image title and description
            ShowDescription();

            // show next/previous arrows
            ShowNavButtons();

            // show back button
            ShowBackButton();

            // show 3d button
            Show3DButton();
        }

        if (this.bShowWaitMsg) {
            ShowWaitMsg();
        }

    }
}
