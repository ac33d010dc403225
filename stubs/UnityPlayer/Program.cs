// Stand-in for the Unity player: loads the game assemblies, then a scene file, and runs it frame by frame.
//   UnityPlayer --scenes DIR --scene NAME [--resources DIR]... [--input FILE] [--frames N] [--prefs FILE]
//               [--data DIR] [--screen 960x640]
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace UnityPlayer
{
	static class Program
	{
		static int Main(string[] args)
		{
			string scene = null, input = null;
			// By default the run stops after 600 frames, unlike a Unity player, which keeps
			// running until the application quits.
			int frames = 600;
			Host.Reset();
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				string v = i + 1 < args.Length ? args[i + 1] : null;
				if (v == null && a.StartsWith("--")) return Usage("missing value after " + a);
				switch (a)
				{
					case "--scenes": Host.ScenesDir = Path.GetFullPath(v); i++; break;
					case "--scene": scene = v; i++; break;
					case "--resources": Host.ResourceDirs.Add(Path.GetFullPath(v)); i++; break;
					case "--input": input = v; i++; break;
					case "--frames": frames = int.Parse(v, CultureInfo.InvariantCulture); i++; break;
					case "--prefs": Host.PrefsFile = Path.GetFullPath(v); i++; break;
					case "--data": Host.DataDir = Path.GetFullPath(v); i++; break;
					case "--screen":
						var wh = v.ToLowerInvariant().Split('x');
						Screen.SetResolution(int.Parse(wh[0], CultureInfo.InvariantCulture), int.Parse(wh[1], CultureInfo.InvariantCulture), true);
						i++; break;
					default: return Usage("unknown argument " + a);
				}
			}
			if (scene == null) return Usage("--scene is required");
			Host.LoadAssemblies();
			PlayerPrefs.LoadFile(Host.PrefsFile);
			if (input != null) InputFile.LoadFile(input);
			Host.LoadScene(scene);
			int ran = Host.Run(frames);
			Host.Shutdown();
			Console.WriteLine("[" + Time.frameCount + "] host: ran " + ran + " frames" + (Host.QuitRequested ? ", Application.Quit()" : ""));
			return 0;
		}

		static int Usage(string why)
		{
			Console.Error.WriteLine(why);
			Console.Error.WriteLine("usage: UnityPlayer --scenes DIR --scene NAME [--resources DIR]... [--input FILE] [--frames N] [--prefs FILE] [--data DIR] [--screen WxH]");
			return 2;
		}
	}
}
