// Level play (issue 8, jobs G7-G13) through a small level scene of the first commit's components, after the game's
// own boot (example/BootNoDRM.scene) has made the csGameManager.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	const string Player =
		"object Player pos=0,0,0 layer=9\n" +
		"  + BoxCollider\n" +
		"  + CEPlayer players=[@Player/P0;@Player/P1] crystalMats=[@Player/P0;@Player/P1] materials=[@Player/P0;@Player/P1] pifengMat=@Player/Pifeng Speed=10 RunSpeed=10 Assailants=[] RoamingWaypoints=[]\n" +
		"object Player/NormalMan/body\n  + SkinnedMeshRenderer\n" +
		"object Player/head_warrior1\n  + SkinnedMeshRenderer\n" +
		"object Player/Pifeng\n  + MeshRenderer\n" +
		"object Player/P0\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n" +
		"object Player/P1\n  + SkinnedMeshRenderer\n  + Animator\n  + Animation\n";

	const string Level =
		"object \"Main Camera\" tag=MainCamera pos=0,20,-10\n  + Camera\n" +
		"object MainCameraRoot\n" +
		"object Level\n  + LevelScript mainCamTrans=@\"Main Camera\" mainCamRootTrans=@MainCameraRoot\n  + Level1\n" +
		"object Start tag=StartPoint pos=5,0,5\n" + Player;

	static void Play(string extra)
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadAssemblies();
		csGameManager.Initialized = false;
		csGameManager.CurrentMenu = "NONE";
		PlayerPrefs.LoadFile(Path.GetTempFileName());
		Host.LoadScene(Repo.File("example/BootNoDRM.scene"));
		Host.Run(3);
		string dir = Path.Combine(Path.GetTempPath(), "level-tests");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "InterLevel.scene"), "object Tally\n  + InterLevelController\n");
		File.WriteAllText(Path.Combine(dir, "Level1.scene"), Level + extra);
		Host.ScenesDir = dir;
		xmGameData.selectChapterNum = 1;
		xmGameData.selectLevelNum = 1;
		Application.LoadLevel("Level1");
		Host.Run(2);
	}

	[Fact]
	public void G7_Explore()
	{
		Play("object Finish pos=20,0,5\n  + BoxCollider\n  + FinishPadTrigger\n");
		csGameManager.GameplayActive = true;
		csGameManager.Player.SetDestination(new Vector3(20, 1, 5));
		Host.Run(120);
		System.Console.WriteLine("player at " + csGameManager.Player?.transform.position);
		InputFile.Do("trigger", new[]{"Finish","Player","enter"});
		Host.Run(200);
		foreach (var l in Host.Output) System.Console.WriteLine(l);
		System.Console.WriteLine(csGameManager.CurrentMenu + " player at " + csGameManager.Player?.transform.position);
	}
}
