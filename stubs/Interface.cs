// Stand-in for the 3D denture renderer: keeps and logs what the app gives it; it draws nothing
// and does not parse the findings.
using UnityEngine;

public class Interface : MonoBehaviour
{
	public string[] befund = new string[3];
	public int shownBefund = -1;
	public bool visible;
	public float gumOpacity = 1f;
	public int mode;
	public bool showRoots;
	public float[] paramsHead = new float[4];
	public float gumWeight;

	public void SetBefund(string p1, string p2, string p3)
	{
		befund = new[] { p1, p2, p3 };
		Debug.Log("3D findings: " + p1 + " | " + p2 + " | " + p3);
	}

	public void ShowBefund(int i)
	{
		shownBefund = i;
		Debug.Log("3D shows finding " + i + ": " + befund[i]);
	}

	public void Set3DVisualization(bool on)
	{
		if (on != visible)
			Debug.Log("3D view " + (on ? "on" : "off"));
		visible = on;
	}

	public void SetGumOpacity(int gum, float opacity)
	{
		gumOpacity = opacity;
		Debug.Log("3D gum opacity " + opacity);
	}

	public void SetParamsHead(float a, float b, float c, float d)
	{
		paramsHead = new[] { a, b, c, d };
		Debug.Log("3D head " + a + " " + b + " " + c + " " + d);
	}

	public void SetShowToothRoots(bool show)
	{
		showRoots = show;
		Debug.Log("3D roots " + (show ? "shown" : "hidden"));
	}

	public void SetMode(int m)
	{
		mode = m;
		Debug.Log("3D mode " + m);
	}

	public void SetGumWeight(string tooth, float weight)
	{
		gumWeight = weight;
		Debug.Log("3D gum weight " + weight);
	}
}
