/*
 * Draws a scrollable help screen: a banner, a localized header, the top toolbar, then localized
 * help text. The German build adds a styled button that opens a web page. The scroll area is
 * closed before the bottom toolbar is drawn, so that toolbar stays outside the scrolled content.
 */
using UnityEngine;

public class AppHelp : DentalConsultDialog
{

	GUIStyle linkStyle;
	
	public void Show()
	{
		BeginScroll ();
		
		ShowBanner();
		
		GUILayout.Button (Global.GetLStr ("navHelp"), Global.headerContentStyle);
		Global.ShowToolbar(Global.tbPos.Top);
		
		if (Global.bGermanVersion)
		{
			GUILayout.Label (Global.GetLStr ("helpText"));

			// The link style is built on the first draw only and kept in the field, so the copied
			// box style and its background texture are not recreated on every GUI pass.
			if(linkStyle == null) {
				linkStyle = new GUIStyle (GUI.skin.GetStyle("box"));
				linkStyle.normal.textColor = Color.white;
				linkStyle.normal.background = Global.MakeTexture (Global.bgColorGallery);
				linkStyle.fontSize = Global.headerContentStyle.fontSize;
				linkStyle.fontStyle = FontStyle.Bold;
				linkStyle.alignment = TextAnchor.MiddleLeft;
			}
			
			if (GUILayout.Button ("www.vendor-site.example/VISODENT", linkStyle))
				Application.OpenURL ("http://www.vendor-site.example/VISODENT");
		}
		else
			GUILayout.Label (Global.GetLStr ("helpText_dc"));
		
		EndScroll();
		Global.ShowToolbar(Global.tbPos.Bottom);
	}

}
