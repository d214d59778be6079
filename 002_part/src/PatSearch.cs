/*
 * Patient search screen that drives a staged server login and a paged patient list through the
 * static ESConnect state. Show runs once per frame and switches between the login window and the
 * search form; a submitted login sets bLoggingIn, and DoLogin then runs every frame until the
 * login is complete and Search is issued. Numeric input fetches a patient by id, other text runs a
 * name search whose results ShowPats lists, and errors flagged by ESConnect reset the screen and
 * show errMsg a frame later.
 */
using UnityEngine;

public class PatSearch : DentalConsultDialog
{
    private string searchString = string.Empty;
    private string msg = string.Empty;
	private string searchPatId = string.Empty;
    private string loginName = string.Empty;
    private string pw = string.Empty;
    private string currPatName = string.Empty;
    private bool bSearchPatId;		// search is with patID or string
	
	private bool bWaitForPat;		// waiting for patData
	private GUIStyle style; 		//button stye
	private bool bShowLogin;		// show login mask
	private Login login;			// login object
	private bool bLoggingIn;		// login in progress
	private bool bUpdateMsg;		// update error message
	private bool bKeepMsg;			// keep message string while walking 3d model for patient id
    /// <summary>
    /// Static, so one ESConnect component, added by the first instance's Start, is shared by every
    /// PatSearch.
    /// </summary>
    private static ESConnect esConnect;
	
    void Start()
    {
		bWaitForPat = false;
		bUpdateMsg = false;
		bSearchPatId = false;
		
        if (esConnect == null)
        {
            esConnect = gameObject.AddComponent<ESConnect>();
        }
		
		if (login == null)
		{
			login = gameObject.AddComponent<Login>();
		}
    }
	
    private void ShowMessage(string msg)
    {
        if (msgAlpha > 0)
		{
			GUIStyle labelStyle = new GUIStyle( GUI.skin.GetStyle("label") );
			labelStyle.normal.textColor = new Color(1,1,1, msgAlpha);
			GUILayout.Label( msg, labelStyle );
		}
    }
	
	private void ShowMsg(string sText) 
	{
		GUIStyle labelStyle = new GUIStyle( GUI.skin.GetStyle("label") );
		labelStyle.alignment = TextAnchor.MiddleCenter;
		labelStyle.stretchWidth = true;
		labelStyle.fixedHeight = 120;
		labelStyle.stretchHeight = true;
		GUILayout.Label( sText, labelStyle );
		return;
	}
	
	private void ShowWaitForPat()
	{
		ShowMsg( currPatName + "\n" + Global.GetLStr("loadingPatient") );
	}
	
	public void SearchDone()
	{
        bWaitForPat = false;
	}
	
    private void ShowPats()
    {
		if (ESConnect.patients.Capacity > 0)
		{
		    GUIStyle buttonStyle = new GUIStyle( GUI.skin.GetStyle("button") );
			buttonStyle.imagePosition = ImagePosition.ImageLeft;
			buttonStyle.alignment = TextAnchor.MiddleRight;
			buttonStyle.margin.top = 2;
			buttonStyle.padding.left = 15;
			buttonStyle.padding.right = 25;
			buttonStyle.margin.left = 6;
			buttonStyle.stretchWidth = true;
            Texture tex = Resources.Load("Controls/ic_forward") as Texture;
		    foreach (PatData x in ESConnect.patients)
            {
				string name = x.lastName + ", " + x.firstName + "\n#" + x.id.Trim() + ", *" + x.gebDat;
                // Clicking a patient clears earlier transfer data, requests that record by numeric
                // id (int.Parse throws on a non-numeric id) and enters the waiting state.
                if (GUILayout.Button(new GUIContent(name, tex), buttonStyle))
                {
					currPatName = name;
                    TransferParams.Clear();
					esConnect.GetPatBefundData( int.Parse(x.id) );
		            bSearchPatId = true;
					searchPatId = x.id.Trim();
					msg = string.Empty;
		            ESConnect.patients.Clear();
					bWaitForPat = true;
					// The break is required because the list was just cleared; continuing a
					// foreach over a modified List throws InvalidOperationException.
					break;
                }
            }
	
			// allow loading the next page of patients
			if ( ESConnect.patients.Count == Global.searchMaxCount + ESConnect.offset )
			{
                // A full page means more may exist: with searchMaxCount 20 and offset 0, 20
                // results show this button; clicking sets offset to 20, and since Search does not
                // clear the list, a second full page brings the count to 40.
                if (GUILayout.Button(new GUIContent("...", tex), buttonStyle))
                {
                    bSearchPatId = false;
					ESConnect.offset += Global.searchMaxCount;
					msg = string.Empty;
					Search();
                }
			}
		}
    }
	
    private void Search()
    {
	  try
	  {
        TransferParams.Clear();

        // Without a completed login the form is replaced by the login window; the search is issued
        // again from DoLogin once login succeeds.
        if (!ESConnect.Z1LoginOK())
		{
			bShowLogin = true;
		} 
		else
		{
		    if (searchString != string.Empty)
		    {
                int iPatID;
                bool parseOk = int.TryParse(searchString, out iPatID);
    
                // Input that parses as an integer, such as "1042", is treated as a patient id and
                // fetched directly; any other text, such as "Smith", runs a name search.
                if (parseOk)
                {
                    esConnect.GetPatBefundData(iPatID);
    
                } else
                {
					bWaitForPat = false;
	                esConnect.SearchPat(searchString);
                }
		    }
		}
      } catch ( System.Exception e )
      {
      	// Any exception returns the screen to idle and resets the connection, so the next search
      	// starts from scratch.
      	Reset();
		ESConnect.Reset();
		Debug.LogException(e);
      }
    }

	private void Reset()
	{
		bLoggingIn = false;
		// Makes the next Show copy ESConnect.errMsg into the visible message.
		bUpdateMsg = true;
		bShowLogin = false;
		bWaitForPat = false;
		currPatName = string.Empty;
	}
	
	private void DoLogin()
	{
	    // Checks the stages from the furthest down and requests only the next missing one:
	    // GetCGMUID, then StartSession, then the user login, then Search. Show calls this every
	    // frame while bLoggingIn is set, so the chain advances as ESConnect reports each stage
	    // ready.
	    if (ESConnect.Z1LoginOK())
		{
			bLoggingIn = false;
			Search();
		} else if (ESConnect.Z1SessionOK())
		{
			esConnect.DoLogin (loginName, pw );
		    Debug.Log("Login Rdy");
		} else if (ESConnect.EServiceSessionOK())
		{
			esConnect.StartSession ( Global.GetVALVIVEXLifeID() );
		    Debug.Log("StartSession Rdy");
		} else
		{
	        esConnect.GetCGMUID ( Global.GetVALVIVEXLifeID() );
		    Debug.Log("CGMID Rdy");
		}
	}

    public void Show(Gui g)
    {
		if ( !bShowLogin ) 
		{
			BeginScroll();
			
			ShowBanner();
			
			GUILayout.Button( Global.GetLStr("navSearch"), Global.headerContentStyle );
			
			Global.ShowToolbar( Global.tbPos.Top );	
	
			
			GUILayout.BeginVertical();
			GUILayout.Label( string.Empty );
			
			// PatName/ID
			GUILayout.BeginHorizontal();
			GUILayout.Label( Global.GetLStr("nameOrId"), GUILayout.Width( Global.fWidth * 0.25f ) );
	        searchString = GUILayout.TextField(searchString, 25, GUILayout.Width( Global.fWidth * 0.5f ));
			GUILayout.EndHorizontal();
			
	
			GUIContent text = new GUIContent(Global.GetLStr("search"), Resources.Load("Controls/ic_search") as Texture);
			// Built once and cached because GUI.skin is only usable during OnGUI; the logout
			// button below reuses it.
			if (style == null)
			{
			    style = new GUIStyle( GUI.skin.GetStyle("button") );
				style.stretchWidth = false;
				style.imagePosition = ImagePosition.ImageLeft;
				style.padding.left = 15;
				style.padding.right = 25;
				style.margin.top = 20;
				style.margin.left = 6;
			}

			if (GUILayout.Button(text, style))
	        {
	            msg = string.Empty;
	            ESConnect.patients.Clear();
				ESConnect.offset = 0;
				Search();
	        }
		
			ShowMessage( msg );
		
			// Shows one status only: connecting, the result list when idle, or a wait note while
			// ESConnect is busy; waiting for a patient instead latches bKeepMsg.
			if (bLoggingIn)
		    {
                ShowMsg( Global.GetLStr("serverConnect"));
		
            }
	        else if (!bWaitForPat && !ESConnect.bAlreadyCallingEService)
	        {			
	            ShowPats();
	        }
	        else if ( bWaitForPat)
			{
				bKeepMsg = true;
			}
			else if ( ESConnect.bAlreadyCallingEService ) 
			{
				ShowMsg( Global.GetLStr("pleaseWait"));
			}
		
			// bKeepMsg stays set after the wait ends and keeps the loading text visible until
			// Global.bBackTo2D clears it.
			if ( bKeepMsg ) 
			{
				ShowWaitForPat();
			}
		
			if ( ESConnect.GetLoggedIn() ) 
			{
				if (GUILayout.Button(Global.GetLStr("logout"), style))
			    {
			        ESConnect.Reset();
			    }
			}
			
			GUILayout.EndVertical();
			
			EndScroll();
			
			Global.ShowToolbar( Global.tbPos.Bottom );	
		} else 
		{
			login.Show();
			if ( login.bLoginCanceled ) 
			{
				bShowLogin = false;
			    login.Reset();
			} else if ( login.bSubmitted ) 
			{
                bShowLogin = false;
				pw = login.pw;
				loginName = login.loginName;
			    login.Reset();
				bLoggingIn = true;
				
			} 
		}
		
		// Runs once Reset has asked for it; clearing bErrorsOccurred here stops the check below
		// from resetting the screen again on every frame.
		if ( bUpdateMsg )
		{
			msg = ESConnect.errMsg;
			ESConnect.bErrorsOccurred = false;
			msgAlpha = 1;
			bUpdateMsg = false;
		}
		
		if ( ESConnect.bErrorsOccurred ) 
		{
			Reset();
		}
		
		if ( bLoggingIn )
		{
			DoLogin ();
		}
		
		if ( Global.bBackTo2D ) 
		{
			Global.b3dMode = false;
			bKeepMsg = false;
		}
    }
}
