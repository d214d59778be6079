/*
 * Static fields shared across the whole app; Clear sets the strings to empty, the texture to null
 * and bPatMode to false, and PatSearch calls it before each search and patient request.
 */
using UnityEngine;

public static class TransferParams
{
    public static string param1;
    public static string param2;
    public static string param3;
	public static string paramWindowTitle;
	public static Texture2D patImg;
	public static bool bPatMode;
	
	public static void Clear()
	{
        param1 = string.Empty;
        param2 = string.Empty;
        param3 = string.Empty;
		paramWindowTitle = string.Empty;
		patImg = null;
		bPatMode = false;
	}
	
}
