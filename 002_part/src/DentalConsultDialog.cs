/*
 * Gives dialog subclasses shared IMGUI helpers: a full-screen wait label, a scroll view wrapped
 * around a GUILayout area, touch-drag scrolling, a fading message alpha and an optional top
 * banner. BeginScroll and EndScroll must bracket the subclass's layout within one OnGUI pass. On
 * Repaint, EndScroll records the last laid-out rect, and the next BeginScroll sizes the scrollable
 * content from it. Dragging more than 3 GUI units in one frame sets bTapped to false.
 */
using UnityEngine;


public class DentalConsultDialog : MonoBehaviour {

	protected Gui gui;
	protected Vector2 scrollpos = new Vector2(0f, 0f);
	/// <summary>
	/// Starting content size used until the first Repaint measures the real one.
	/// </summary>
	protected Rect latestListRect = new Rect(0, 0, Global.fWidth - tbSpace, Global.fHeight);
	protected bool bTapped = true;

	protected float msgAlpha;

	/// <summary>
	/// Width kept free for the vertical scrollbar, since content is this much narrower than the
	/// screen.
	/// </summary>
	static int tbSpace = 40;


	protected void ShowWaitMsg(){
		GUIStyle waitStyle = new GUIStyle(GUI.skin.GetStyle("box"));

		waitStyle.wordWrap = true;
		// Triples the box font; a skin size of 0 stays 0, which Unity treats as the default size.
		waitStyle.fontSize = waitStyle.fontSize * 3;
		waitStyle.alignment = TextAnchor.MiddleCenter;
		
		GUI.Label(new Rect(0, 0, Global.fWidth, Global.fHeight), Global.GetLStr("pleaseWait"), waitStyle);
	}

	protected void BeginScroll(){
		if(Global.bIsiOS){
			//減去 bottom space 是為了配合 login, welcome dialog 那個兩小段的推文區塊
			scrollpos = GUI.BeginScrollView (new Rect(0, 0, Global.fWidth, (Global.fHeight - Global.bottomSpace - 5f)), scrollpos, new Rect(0, 0, Global.fWidth - tbSpace, latestListRect.height + latestListRect.y));
		}else{
			scrollpos = GUI.BeginScrollView (new Rect(0, 0, Global.fWidth, Global.fHeight), scrollpos, new Rect(0, 0, Global.fWidth - tbSpace, latestListRect.height + latestListRect.y));
		}
			// The area is as tall as the content rect, so GUILayout content fills the scrollable
			// region.
			GUILayout.BeginArea(new Rect(0, 0, Global.fWidth, latestListRect.height + latestListRect.y));

	}

	protected void FadeMessage(){
		if(msgAlpha > 0f){
			// Falls by 1 per 15 seconds of frame time, so fading from 1 takes about 15 s; the last
			// frame may go slightly below 0.
			msgAlpha -= Time.deltaTime / 15f;
		}
	}

	protected void EndScroll(){
		// GetLastRect is only valid during Repaint, so other events keep the previous measurement.
		if (Event.current.type == EventType.Repaint){
			latestListRect = GUILayoutUtility.GetLastRect();
		}
		
		GUILayout.EndArea();
		
		GUI.EndScrollView ();
		// Limiting this to Repaint applies each touch movement once per frame.
		if(Event.current.type == EventType.Repaint){
		    for (var i = 0; i < Input.touchCount; ++i) {
		        Touch touch = Input.GetTouch(i);
		        
		        
		        Vector2 touchpos = GUIUtility.ScreenToGUIPoint(touch.position);
		        if(touch.phase == TouchPhase.Moved){
		            // The touch delta is rescaled from the touch's own time step to the frame's:
		            // 10 px over 0.02 s in a 0.016 s frame becomes 8.
		            Vector2 v = GUIUtility.ScreenToGUIPoint(touch.deltaPosition*(Time.deltaTime/touch.deltaTime));
		                scrollpos.y+=v.y;
				
				if(Mathf.Abs(v.y) > 3f){
						bTapped = false;
				}
		            
		        }
		        
		    }
		}
	}

	private GUIStyle adStyle;

	protected void ShowBanner(){

		if(Global.bShowVALVIVEXAd){
			Texture2D valvivexLogo = Resources.Load("Logo/visodent3D_banner") as Texture2D;
			// The style is built once and cached, while the texture is loaded on every call.
			if(adStyle == null){
				adStyle = new GUIStyle(GUI.skin.GetStyle("button"));
				adStyle.imagePosition = ImagePosition.ImageOnly;
				adStyle.stretchWidth = true;
				adStyle.stretchHeight = true;
				adStyle.padding.left = 0;
				adStyle.padding.right = 0;
				adStyle.padding.top = 0;
				adStyle.padding.bottom = 0;
			}
			
			// Width is capped at 800 and height keeps the 800:120 ratio: a 480-wide screen gives a
			// 72-high banner.
			float width = Mathf.Min(Global.fWidth, 800);
			float height = width * 120 / 800;
			
			
			GUIContent gc = new GUIContent(valvivexLogo);

			float middleCenter = (Global.fWidth-width)/2f;

			if(GUI.Button(new Rect(middleCenter, 0, width, height), gc, adStyle)){
				Application.OpenURL("http://www.vendor.example/VISODENT");
			}

			// Reserves the banner height so later GUILayout content starts below the absolutely
			// positioned button.
			GUILayout.Space(height);
		}
	}

}
