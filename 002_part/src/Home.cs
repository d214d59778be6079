/*
 * Draws the home screen as a scrolling list of collapsible topic categories whose galleries appear
 * as thumbnail buttons in a grid. Start builds one sorted, static list of category keys. Each Show
 * call then picks the grid's column count and width from the screen width and draws banner, header
 * and toolbars around ShowCategories. ShowCategories draws only the expanded category's galleries
 * through ShowGalleries, and ShowGalleries can add a per-gallery marker string that
 * GetGallery3DImageString builds once and caches. Button presses act only when the inherited
 * bTapped flag is already set, so a press with bTapped false only sets the flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Home : DentalConsultDialog
{
	private int columnCount;
	private float columnWidth;
	/// <summary>
	/// Sorted category keys; the index of a key in this list is the number that expandedCategory
	/// stores.
	/// </summary>
	private static ArrayList keys;
	private GUIStyle buttonContentStyle;
	private GUIStyle adStyle;

	void Start()
	{
		// The list is static and filled only while null, so it is built once and then shared by
		// every Home instance; later changes to the category data do not reach it.
		if (keys == null)
		{
			keys = new ArrayList();
			keys.AddRange(Global.data.cat.Keys);
			keys.Sort();
		}
	}

	/// <summary>
	/// Index of the one open category in keys, or -1 when all are collapsed; static, so it survives
	/// a new Home instance.
	/// </summary>
	private static int expandedCategory = -1;
	/// <summary>
	/// Scratch string that GetGallery3DImageString reuses while building a marker.
	/// </summary>
	private static string gal3DImgString = String.Empty;
	/// <summary>
	/// Gallery key to finished marker string; entries are added and never removed or rebuilt.
	/// </summary>
	private static Dictionary<string, string> dictGalStrings = new Dictionary<string, string>();

	/// <summary>
	/// Returns a leading space followed by one square per image whose "parent" is activeGallery, in
	/// "img" name order: filled when the image has a "param3d" value, hollow when it does not. For
	/// images a (with param3d), b (without) and c (with), the result is " ■□■". The first call
	/// scans all images; later calls return the cached string. A gallery with no images gets just "
	/// ".
	/// </summary>
	private string GetGallery3DImageString(string activeGallery)
	{
		if (!dictGalStrings.ContainsKey(activeGallery))
		{
			gal3DImgString = " ";
			var galleryImages = new List<Hashtable>();
			foreach (DictionaryEntry entry in Global.data.img)
			{
				Hashtable image = (Hashtable)(entry.Value);
				if ((string)(image["parent"]) == activeGallery)
				{
					galleryImages.Add(image);
				}
			}
			// Sorting by file name makes the squares come out in the same order on every build.
			galleryImages.Sort((p1, p2) => ((string)p1["img"]).CompareTo((string)p2["img"]));
			foreach (Hashtable image in galleryImages)
			{
				if ((string)(image["param3d"]) != null)
				{
					gal3DImgString += '■';
				}
				else
				{
					gal3DImgString += '□';
				}
			}
			dictGalStrings.Add(activeGallery, gal3DImgString);
			return gal3DImgString;
		}
		else
		{
			return dictGalStrings[activeGallery];
		}
	}

	/// <summary>
	/// Lays the category's galleries out in rows of columnCount buttons, each columnWidth wide. A
	/// row opens at column 0 and closes after column columnCount - 1, and the modulo wraps the
	/// counter. With 5 galleries and 2 columns the rows hold 2, 2 and 1 buttons. Order follows
	/// Hashtable enumeration, which is not sorted.
	/// </summary>
	private void ShowGalleries(Hashtable category)
	{
		GUILayout.BeginVertical();
		int column = 0;
		bool hrOpen = false;
		foreach (DictionaryEntry entry in category)
		{
			if (column == 0)
			{
				GUILayout.BeginHorizontal();
				hrOpen = true;
			}

			Hashtable gallery = (Hashtable)(entry.Value);

			// The thumbnail is requested by its "img" name from the Gallery/thumb resources folder
			// on every draw of the open category.
			Texture2D thumb = Resources.Load("Gallery/thumb/" + (string)gallery["img"]) as Texture2D;
			
			string sGalleryName = Global.GetLGStr((string)gallery["text"]);

			if (Global.bShow3DButton)
			{
				// The marker is looked up by the gallery key, not by its display text.
				sGalleryName += GetGallery3DImageString((string)entry.Key);
			}

			GUIContent content = new GUIContent(sGalleryName, thumb);

			if (GUILayout.Button(content, GUILayout.Width(columnWidth)))
			{
				// The first press only arms bTapped; the gallery opens on a press made while the
				// flag is already set.
				if (bTapped)
					gui.OpenGallery((string)entry.Key, Global.GetLGStr((string)gallery["text"]));
				bTapped = true;
			}
						
			if (column == columnCount - 1)
			{
				GUILayout.EndHorizontal();
				hrOpen = false;
			}
			column++;
			column %= columnCount;
		}
		
		// Closes a last row that stayed partly filled; a full last row was already closed in the
		// loop.
		if (hrOpen)
		{
			GUILayout.EndHorizontal();
		}
		
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Draws one toggle button per sorted key, with a plus icon, or a minus icon for the open one.
	/// A press while bTapped is set opens that category, or closes it when it is already open.
	/// count follows the position in keys, so it always matches expandedCategory's numbering.
	/// </summary>
	private void ShowCategories()
	{
		GUILayout.BeginVertical();
		int count = 0;
		foreach (string key in keys)
		{
			GUILayout.BeginVertical();
			string resPath = "ic_plus";
			if (expandedCategory == count)
				resPath = "ic_minus";
			
			GUIContent content = new GUIContent(Global.GetLCStr((string)((Hashtable)Global.data.cat[key])["name"]), Resources.Load("Controls/" + resPath) as Texture);
			
			// The style is built on first use from the current skin's button style and then kept;
			// it puts the icon left of the left-aligned text.
			if (buttonContentStyle == null)
			{
				buttonContentStyle = new GUIStyle(GUI.skin.GetStyle("button"));
				buttonContentStyle.imagePosition = ImagePosition.ImageLeft;
				buttonContentStyle.alignment = TextAnchor.MiddleLeft;
			}			

			if (GUILayout.Button(content, buttonContentStyle))
			{
				if (bTapped)
				{
					if (expandedCategory == count)
						expandedCategory = -1;
					else
						expandedCategory = count;
				}
				bTapped = true;
			}
			
			
				// only show one cat. open at a time
			if (expandedCategory == count)
			{
				Hashtable galleries = (Hashtable)((Hashtable)Global.data.cat[key])["galleries"];

				// without this if-statement all images would be loaded immediately
				// at startup - this can lead to crashing
				ShowGalleries(galleries);
			}
			GUILayout.EndVertical();
			count++;
		}
		GUILayout.EndVertical();
	}
		
	/// <summary>
	/// Stores the Gui, sets the grid size and draws the page. Widths of 900 or more give 3 columns
	/// at 33 percent each, e.g. 1000 gives 330; smaller widths give 2 columns at 50 percent. These
	/// values must be set before ShowCategories draws the galleries.
	/// </summary>
	public void Show(Gui g)
	{	
		gui = g;

		if (Global.fWidth >= 900)
		{
			columnCount = 3;
			columnWidth = Global.fWidth * 0.33f;
		}
		else
		{
			columnCount = 2;
			columnWidth = Global.fWidth * 0.50f;
		}
		
		BeginScroll();

		ShowBanner();
		
		GUILayout.Button(Global.sAppName, Global.headerContentStyle);

		Global.ShowToolbar(Global.tbPos.Top);
		
		GUILayout.Label(Global.GetLStr("chooseTopic"));
		
		ShowCategories();

		// The scroll area closes before the bottom toolbar, so that toolbar is drawn outside the
		// scrolled content.
		EndScroll();
		Global.ShowToolbar(Global.tbPos.Bottom);
	}
}
