// Stand-in for the Play store's expansion-file (OBB) downloader: the expansion folder is OBB_PATH,
// else obb/ in the working directory, and the "download" puts the main file there.
using System;
using System.IO;

public static class GooglePlayDownloader
{
	const string mainFile = "main.obb";

	public static string GetExpansionFilePath()
	{
		return Path.GetFullPath(Environment.GetEnvironmentVariable("OBB_PATH") ?? "obb");
	}

	public static string GetMainOBBPath(string expansionPath)
	{
		string main = Path.Combine(expansionPath, mainFile);
		return File.Exists(main) ? main : null;
	}

	public static void FetchOBB()
	{
		string dir = GetExpansionFilePath();
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, mainFile), "expansion file\n");
	}
}
