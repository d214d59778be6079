using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Index screen: every gallery of every category, sorted by its localized name, as a button with
/// its thumbnail; a tap opens it through gui, under the same bTapped rule as Home.
/// </summary>
public class GalIndex : DentalConsultDialog
{
	private GUIStyle buttonContentStyle;

	public void Show(Gui g)
	{
		gui = g;

		BeginScroll();

		ShowBanner();

		GUILayout.Button(Global.GetLStr("index"), Global.headerContentStyle);

		Global.ShowToolbar(Global.tbPos.Top);

		// gallery list: localized name -> gallery
		SortedList<string, DictionaryEntry> galleries = new SortedList<string, DictionaryEntry>();
		foreach (Hashtable category in Global.data.cat.Values)
		{
			foreach (DictionaryEntry entry in (Hashtable)category["galleries"])
			{
				galleries[Global.GetLGStr((string)((Hashtable)entry.Value)["text"])] = entry;
			}
		}

		// Built lazily because GUI.skin can only be read while OnGUI is running.
		if (buttonContentStyle == null)
		{
			buttonContentStyle = new GUIStyle(GUI.skin.GetStyle("button"));
			buttonContentStyle.imagePosition = ImagePosition.ImageLeft;
			buttonContentStyle.alignment = TextAnchor.MiddleLeft;
		}

		// category buttons: one a gallery
		GUILayout.BeginVertical();
		foreach (KeyValuePair<string, DictionaryEntry> gallery in galleries)
		{
			Texture2D thumb = Resources.Load("Gallery/thumb/" + (string)((Hashtable)gallery.Value.Value)["img"]) as Texture2D;
			if (GUILayout.Button(new GUIContent(gallery.Key, thumb), buttonContentStyle))
			{
				if (bTapped)
					gui.OpenGallery((string)gallery.Value.Key, gallery.Key);
				bTapped = true;
			}
		}
		GUILayout.EndVertical();

		EndScroll();
		// The bottom toolbar is drawn after EndScroll, so it stays outside the scrolled area.
		Global.ShowToolbar(Global.tbPos.Bottom);
	}
}
