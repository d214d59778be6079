using System.Collections;
using UnityEngine;


public class DownloadObb : MonoBehaviour {

	private string expPath;
	private string logtxt;
	/// <summary>
	/// Makes the automatic start happen once, since OnGUI runs several times per frame.
	/// </summary>
	private bool 	mainPathChecked = false;
	private bool 	downloadStarted = false;
	private string 	lastErrMsg = string.Empty;

	public Texture2D background;
	public GUISkin mySkin;

	void OnGUI () {
		this.GetComponent<Camera>().backgroundColor = Global.bgColorGallery;		
		Global.InitScreenSize();	
		GUISizer.BeginGUI(1024f, 768f);
		Lang lang = this.GetComponent<Lang>();
		Global.setLang(lang);
			
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) == true ) {
			Application.Quit();
		}

		expPath = GooglePlayDownloader.GetExpansionFilePath();
		if(expPath == null) {
			GUI.Label(new Rect( 10, 10, Global.fWidth-10, 20), Global.GetLStr("noExtStorage"));
			
		} else {
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

			if(!mainPathChecked) {
				mainPathChecked = true;
				if(mainPath != null) {
					StartCoroutine(loadLevel());
				}
			}
			
			// After a failed load the download is offered again, with the error under the button.
			if(mainPath == null || lastErrMsg != string.Empty) {
				GUI.Label(new Rect(Global.fWidth / 2 - 200, Global.fHeight / 2 - 100, 400, 100), Global.GetLStr("infoDownload"));

				if(GUI.Button(new Rect( Global.fWidth / 2 - 200, Global.fHeight / 2, 400, 100), Global.GetLStr("startDownload"))) {
					GooglePlayDownloader.FetchOBB();
					StartCoroutine(loadLevel());
				}
				if(lastErrMsg != string.Empty) {
					GUI.Label(new Rect( Global.fWidth / 2 - 200, Global.fHeight / 2 + 150, 400, 280), lastErrMsg);
				}
			}
		}
		GUISizer.EndGUI();
		
	}
	
	protected IEnumerator loadLevel() {
		string mainPath;
		do {
			yield return new WaitForSeconds(0.2f);
			mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		} while(mainPath == null);
		
		// Several loadLevel coroutines can be polling at once; this flag lets only one of them
		// load the file at a time.
		if(!downloadStarted) {
			downloadStarted = true;
			string uri = "file://" + mainPath;
			// Version 0 for the cache; an error message is kept and shown under the download
			// button, and a new download may load the file again.
			WWW www = WWW.LoadFromCacheOrDownload(uri, 0);
			yield return www;
			if(www.error != null) {
				lastErrMsg = Global.GetLStr("errObbDownload") + "\n\nError: " + www.error;
				downloadStarted = false;
			} else {
				Application.LoadLevel(Global.LvlGallery);
			}
			www.Dispose();
		}
	}
}
