// Stand-in for SimpleBrowser.exe, the external web view the banner updaters start with one argument: the page to
// show as a QTWebViewConfig JSON (quotes as '), or "close". It shows nothing: it logs the request to standard
// output and appends it to SimpleBrowser.log beside itself.
using System;
using System.IO;

static class Program
{
	static int Main(string[] args)
	{
		string request = args.Length == 0 ? "" : string.Join(" ", args);
		string line = request == "close" ? "close" : "show " + request;
		Console.WriteLine("[SimpleBrowser] " + line);
		File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "SimpleBrowser.log"), line + Environment.NewLine);
		return 0;
	}
}
