// Stand-in for the vendor's e-service and the practice server behind it: starts EServiceServer until Ctrl+C.
using System;
using System.IO;
using System.Threading;

internal static class Program
{
	// args: [port, default 8080] [data file, default data.txt beside the program]
	public static int Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.txt");

		EServiceServer server = EServiceServer.Start(port, dataFile);
		Console.WriteLine("e-service on " + server.BaseUrl);
		Console.WriteLine("point the app at it with this line in playerprefs.txt:");
		Console.WriteLine("eServiceUrl=" + server.BaseUrl);

		ManualResetEvent stop = new ManualResetEvent(false);
		Console.CancelKeyPress += (sender, e) =>
		{
			e.Cancel = true;
			stop.Set();
		};
		stop.WaitOne();
		server.Stop();
		return 0;
	}
}
