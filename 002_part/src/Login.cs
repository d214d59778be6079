/*
 * Draws a login window with Unity's immediate-mode GUI and reports clicks through two public flags
 * rather than callbacks. Show must run inside OnGUI every frame; the owner reads bSubmitted or
 * bLoginCanceled, copies loginName and pw, then calls Reset.
 */
using UnityEngine;

public class Login : DentalConsultDialog
{
	public bool bLoginCanceled = false;
	public bool bSubmitted     = false;
	
	private Rect windowRect;
	private int windowWidth = 390;
	private int windowHeight = 216;
	private int margin = 6;
	private int buttonHeight = 40;
	private int textFieldLeft = 150;
	private int rowHeight = 30;
	private int labelWidth = 140;
	
    public string loginName   = string.Empty;
    public string pw = string.Empty;
	
	/// <summary>
	/// Keeps loginName so it is prefilled next time; only the password and the two flags are
	/// cleared.
	/// </summary>
	public void Reset()
	{
		pw = string.Empty;
		bLoginCanceled = false;
		bSubmitted = false;
	}
	
	private void WindowFunction(int windowID)
	{	
		// r is the running top edge: each row moves it down by row height plus margin, and the
		// password row leaves one empty row before the buttons.
		int r = 25;
		int textFieldWidth = windowWidth - textFieldLeft - margin;
		// username
		GUI.Label( new Rect( margin, r, labelWidth, rowHeight ), Global.GetLStr("loginname") );
		loginName = GUI.TextField ( new Rect ( textFieldLeft, r, textFieldWidth, rowHeight ), loginName, 25);
		r += rowHeight + margin;
		
		// password   
		GUI.Label( new Rect( margin, r, labelWidth, rowHeight ), Global.GetLStr("password") );
		pw = GUI.PasswordField ( new Rect ( textFieldLeft, r, textFieldWidth, rowHeight ), pw, "*"[0], 25);
		r += 2 * rowHeight;
		
		if (GUI.Button(new Rect(margin, r, windowWidth - 2 * margin, buttonHeight), Global.GetLStr("submit")))
        {
			bSubmitted = true;
        }
		r += buttonHeight + margin;
		
        if (GUI.Button(new Rect(margin, r, windowWidth - 2 * margin, buttonHeight), Global.GetLStr("cancel")))
		{
			bLoginCanceled = true;
			pw = string.Empty;
		}
		
	}
	
	public void Show()
	{
		// Centers horizontally and lifts the window 150 above center, but never above 10: for a
		// height of 800, (800 − 216) / 2 − 150 = 142.
		float h = Mathf.Max ( 10, ( Global.fHeight - this.windowHeight ) / 2 - 150);
		windowRect = new Rect ( ( Global.fWidth - this.windowWidth ) / 2, h, windowWidth, windowHeight ); 
		
		// Register the window
		windowRect = GUI.Window (     0, windowRect, WindowFunction, Global.GetLStr("loginz1") );
	}
}
