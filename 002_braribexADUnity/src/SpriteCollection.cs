/*
 * Keeps sprites in numbered static layers and draws requested layers, batching consecutive sprites
 * that share material and alpha into one GL quad block. Layer indices from AddLayer stay valid
 * until RemoveLayers, while Clear empties layers but keeps them. Render expects the caller to have
 * loaded the ortho matrix.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SpriteCollection{
	protected static List<List<Sprite>> SpriteMap = new List<List<Sprite>>();
	protected static Material materialBuffer;
	protected static int prevScreenWidth = 0;
	protected static int prevScreenHeight = 0;
	protected static float alphaBuffer = 1.0f;

	public static event OnResizeHandler Resized;

	public static int AddLayer(){
		SpriteMap.Add (new List<Sprite>());
		return SpriteMap.Count-1;
	}

	/// <summary>
	/// Appends the sprite, so it is drawn first because Render walks each layer from the end;
	/// PushBack inserts at index 0, which is drawn last.
	/// </summary>
	public static void PushFront(int layer, Sprite s){
		SpriteMap [layer].Add (s);
	}

	public static void PushBack(int layer, Sprite s){
		SpriteMap [layer].Insert (0, s);
	}

	public static void Remove(int layer, Sprite s){
		if (Contains (layer, s)) {
			SpriteMap [layer].Remove (s);
		}
	}

	public static bool Contains(int layer, Sprite s){
		return SpriteMap [layer].Contains (s);
	}

	public static void Clear(){
		materialBuffer = null;
		foreach (List<Sprite> l in SpriteMap) {
			l.Clear ();
		}
	}

	public static void RemoveLayers(){
		Clear ();
		SpriteMap.Clear ();
	}

	public static void AdjustResolution(){
		// The previous sizes start at zero, so the first call always fires Resized.
		if (prevScreenWidth != Screen.width || prevScreenHeight != Screen.height) {
			if (Resized != null)
				Resized (Screen.width, Screen.height);
			prevScreenHeight = Screen.height;
			prevScreenWidth = Screen.width;
		}
	}

	public static void Render(int[] args){
		for (int i = 0; i < args.Length; i++) {
			int key = args [i];
			// Reset for each layer so that the first sprite of every layer opens a new batch.
			materialBuffer = null;
			int tot = SpriteMap [key].Count;
			for (int j = tot - 1; j >= 0; --j) {
				if (SpriteMap [key] [j].RenderMaterial != materialBuffer) {
					materialBuffer = SpriteMap [key] [j].RenderMaterial;
					SpriteMap [key] [j].SetFloat ("_Opacity", SpriteMap [key] [j].Alpha);
					alphaBuffer = SpriteMap [key] [j].Alpha;
					SpriteMap [key] [j].UseMaterial ();
					Sprite.BeginQuad ();
				} else if (SpriteMap [key] [j].Alpha != alphaBuffer) {
					Sprite.EndQuad ();
					SpriteMap [key] [j].SetFloat ("_Opacity", SpriteMap [key] [j].Alpha);
					SpriteMap [key] [j].UseMaterial ();
					Sprite.BeginQuad ();
					alphaBuffer = SpriteMap [key] [j].Alpha;
				}

				SpriteMap [key] [j].Render ();
				// Closes the batch when the next sprite changes material or this is the last
				// sprite. For example, materials A, A, B at indices 0 to 2 give one batch for B,
				// then one for both A sprites.
				if ((j-1)>=0 && SpriteMap [key] [j - 1].RenderMaterial != materialBuffer) {
					Sprite.EndQuad ();
				} else if (j - 1 < 0) {
					Sprite.EndQuad ();
				}
			}
		}
	}
}
