/*
 * Settings page that edits copies of two Global values, the id from GetVALVIVEXLifeID and the
 * patient-search switch, and writes them back only when Save is pressed. The copies are loaded
 * once at construction, so unsaved edits stay in these fields across frames.
 */
using UnityEngine;

public class Settings : DentalConsultDialog
{
	public string cgmlifeid;
	private bool bShowSearch;
	
	public Settings( )
	{
		loadSettings ();
	}
		
	private void saveSettings ()
	{
		// After storing both values, rebuilds the toolbar and resets ESConnect so both start over
		// after the change.
		Global.SetVALVIVEXLifeID( cgmlifeid );
		Global.SetShowZ1Connect( bShowSearch );
		Global.InitToolbar ();
		ESConnect.Reset();
	}
	
	private void loadSettings () 
	{
		cgmlifeid = Global.GetVALVIVEXLifeID();
		bShowSearch = Global.GetShowZ1Connect();
	}
	
	public void Show ( Gui g )
	{
		gui = g;		
		
		BeginScroll();
		ShowBanner();
			
		GUILayout.Button( Global.GetLStr("navSettings"), Global.headerContentStyle );
		Global.ShowToolbar( Global.tbPos.Top );	
	
		GUILayout.BeginVertical();
		GUILayout.Label( string.Empty );
		
		GUIStyle buttonStyle = new GUIStyle( GUI.skin.GetStyle("button") );
		buttonStyle.stretchWidth = false;
		buttonStyle.padding.left = 15;
		buttonStyle.padding.top = 15;
		buttonStyle.padding.right = 25;
		buttonStyle.padding.bottom = 15;
		
		string showString;
		// The toggle's caption follows its state: when set it shows the showPatSearch text, when
		// clear the hidePatSearch text.
		if ( bShowSearch )
		{
			showString = Global.GetLStr("showPatSearch");
		} else 
		{
			showString = Global.GetLStr("hidePatSearch");
		}
	
		GUILayout.BeginHorizontal();
		GUILayout.Label( Global.GetLStr("z1dentist"), GUILayout.Width( Global.fWidth * 0.25f ) );
		bShowSearch = GUILayout.Toggle( bShowSearch, showString, buttonStyle, GUILayout.Width( Global.fWidth * 0.5f ) );
		GUILayout.EndHorizontal();
		
		GUILayout.Label( string.Empty );
		GUILayout.BeginHorizontal();
		GUILayout.Label( Global.GetLStr("praxId"), GUILayout.Width( Global.fWidth * 0.25f ) );
	    cgmlifeid = GUILayout.TextField(cgmlifeid, 25, GUILayout.Width( Global.fWidth * 0.5f ));
		GUILayout.EndHorizontal();
		
		GUIContent text = new GUIContent(Global.GetLStr("save"), Resources.Load("Controls/ic_gear") as Texture);
		GUIStyle style = new GUIStyle( GUI.skin.GetStyle("button") );
		style.stretchWidth = false;
		style.imagePosition = ImagePosition.ImageLeft;
		style.padding.left = 15;
		style.padding.right = 25;
		style.margin.top = 40;
		
		if (GUILayout.Button(text, style))
		{
			// Setting msgAlpha to 1 makes the settingsSaved label below fully opaque; at alpha 0
			// that label is still drawn every frame but stays invisible.
			saveSettings();
			msgAlpha = 1;
			Global.toolbarInt = Global.pageSettings;
		}

		GUIStyle labelStyle = new GUIStyle( GUI.skin.GetStyle("label") );
		labelStyle.normal.textColor = new Color(1,1,1, msgAlpha);
		FadeMessage ();
		GUILayout.Label( Global.GetLMStr("settingsSaved"), labelStyle );
		GUILayout.EndVertical();
		
		EndScroll();
		
		Global.ShowToolbar( Global.tbPos.Bottom );	
	}
}
