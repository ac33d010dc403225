// Paths of the checkout's files (example scenes, inventories, Resources) for the tests, wherever they are built.
using System.IO;
using System.Runtime.CompilerServices;

static class Repo
{
	static readonly string root = Path.GetDirectoryName(Path.GetDirectoryName(Here()));

	static string Here([CallerFilePath] string file = null) { return file; }

	// Repo.File("example/ads.json")
	public static string File(string relative) { return Path.Combine(root, relative); }
}
