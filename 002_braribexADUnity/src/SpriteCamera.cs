/*
 * After each camera render, reports any screen resize, then draws the layers in RenderList in list
 * order under an orthographic matrix; loading a level or quitting empties every layer.
 */
using UnityEngine;
using System.Collections.Generic;



public class SpriteCamera : MonoBehaviour {

	public static Dictionary<string, int> LayerNames = new Dictionary<string, int>();
	public static List<int> RenderList = new List<int>();

	private void OnApplicationQuit(){
		SpriteCollection.Clear ();
	}

	private void OnLevelWasLoaded(int level){
		SpriteCollection.Clear ();
	}

	public void OnPostRender(){
		SpriteCollection.AdjustResolution ();
		Sprite.LoadMatrix ();
		if (RenderList.Count != 0)
			SpriteCollection.Render (RenderList.ToArray ());
		Sprite.RestoreMatrix ();
	}
}
