/*
 * Shows a centred window with a clickable banner image and a localized button beneath it. Either
 * control clears Global.bShowVALVIVEXAd, and the banner also opens a web page. Show recomputes the
 * banner size on every call, shrinking it in proportion when the screen is narrower than 800 plus
 * the margins. It then passes the rectangle to GUI.Window, with WindowFunction drawing the
 * contents.
 */
using UnityEngine;
using System;

public class VALVIVEXAd : DentalConsultDialog
{

	#region Members
	GUIStyle styleButton;
	
	// Window Dimensions
	const int defaultWindowHeight = 372; // (312 Ad) + 30 (button height) + 30 (celldistance)
	const int defaultAdHeight = 312;
	const int defaultAdWidth = 800;
	int windowWidth = 812; // (800 width) + 6 (left margin) + 6 (right margin)
	Rect windowRect;
	
	int margin = 6;
	int buttonHeight = 40;
	int textFieldLeft = 150;
	int rowHeight = 30;
	int labelWidth = 140;
	int windowHeight;
	
	float adHeight;
	float adWidth;
	#endregion
	
	
	#region UI
	void WindowFunction (int windowID)
	{
		float currHeight = 10;
		
		  Texture2D logo =Resources.Load("Logo/visodent3D_banner") as Texture2D;

   
	if (styleButton == null) {
        styleButton = new GUIStyle(GUI.skin.GetStyle("button"));
        styleButton.imagePosition = ImagePosition.ImageOnly;
        styleButton.stretchWidth = true;
        styleButton.stretchHeight = true;
      }
      
      
      GUIContent button = new GUIContent(logo);
		// Ad Banner
		if (GUI.Button (new Rect (margin, currHeight, adWidth, adHeight), button))
		{	
			Application.OpenURL ("http://www.vendor-site.example/VISODENT");
			Global.bShowVALVIVEXAd = false;
		}
			
		
		// Moves down past the banner so the button starts margin pixels below it.
		currHeight += (adHeight + margin);
		// Button
		if (GUI.Button (new Rect (margin, currHeight,
						adWidth, buttonHeight
		), Global.GetLStr ("toApp")))
		{
			Global.bShowVALVIVEXAd = false;
			
		}
	}
	#endregion
	
	public void Show()
	{
		adWidth = Mathf.Min(defaultAdWidth, Global.fWidth - (2 * margin));
		if (adWidth < defaultAdWidth)
		{
			// The 800:312 ratio is kept, and the window shrinks by the height the banner lost: for
			// adWidth 400, adHeight is 156 and windowHeight is 372 - 156 = 216.
			adHeight = adWidth * defaultAdHeight / defaultAdWidth;
			windowHeight = defaultWindowHeight - (int) (defaultAdHeight - adHeight);
		}
		else // keep default dimensions
		{
			windowHeight = defaultWindowHeight;
			adHeight = defaultAdHeight;
		}
		
		float windowTop = (Global.fHeight - windowHeight) / 2 + 10;
	
		// The left edge is clamped at 0, so on a screen narrower than 812 the window starts at the
		// left border instead of a negative x.
		windowRect = new Rect (System.Math.Max((Global.fWidth - windowWidth) / 2, 0),
							   windowTop,
							   windowWidth,
							   windowHeight
		);
		
		windowRect = GUI.Window (0, windowRect, WindowFunction, Global.GetLStr(""));
	}
}
