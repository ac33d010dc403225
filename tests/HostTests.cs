// The host through the project's own code: scenes built from scene text, run frame by frame.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using weltaRex;
using Xunit;

public class HostTests
{
	// A10: weltaRex's VisionCubeTracking asks its VisionImpTracker each physics step whether the main camera sees
	// the ad's screen (the grandparent's renderer) within 40 degrees and a big enough share of the view.
	[Fact]
	public void A10_VisionTrackingFollowsTheCamerasView()
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadSceneText("Vision",
			"object MainCamera tag=MainCamera\n" +
			"  + Camera\n" +
			"object Screen pos=0,0,10 scale=4,3,1\n" +
			"  + MeshRenderer\n" +
			"object Screen/Frame/Cube\n" +
			"  + weltaRex.VisionCubeTracking\n");
		var tracking = Host.FindPath("Screen/Frame/Cube").GetComponent<VisionCubeTracking>();
		Host.Run(3);
		Assert.True(tracking.GetValid());

		InputFile.LoadText((Time.frameCount + 3) + " print Screen/Frame/Cube:VisionCubeTracking.bCurrentValid\n");
		GameObject.Find("MainCamera").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Host.Run(3);
		Assert.False(tracking.GetValid());
		Assert.Contains(Host.Output, l => l.EndsWith("VisionCubeTracking.bCurrentValid = False"));
	}

	// G4: the game's Logo fades each splash sprite in and out on its Image, then loads m_nextLevelName.
	[Fact]
	public void G4_LogoLoadsTheNextLevelAfterItsFades()
	{
		Host.Reset();
		Host.Echo = false;
		Host.LoadSceneText("Logo",
			"object Canvas/Logo\n" +
			"  + UnityEngine.UI.Image\n" +
			"  + Logo texs=[asset:Splash1;asset:Splash2] logo=@Canvas/Logo m_nextLevelName=\"Menu\"\n");
		Host.Run(300);
		Assert.Equal("Logo", SceneManager.GetActiveScene().name);
		Host.Run(600);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Contains(Host.Output, l => l.EndsWith("Sprite End"));
		Assert.Contains(Host.Output, l => l.Contains("Scene 'Menu' has no scene file"));
		Assert.Null(GameObject.Find("Logo"));
	}
}
