/*
 * Plays a sprite sheet of uvAnimationTileX by uvAnimationTileY frames by moving the main texture's
 * offset, looping by global time rather than from the start of the component.
 */
using UnityEngine;

[AddComponentMenu("Custom/Animated Sprite Sheet Mobile")]
public class AnimatedSpriteSheetMobile : MonoBehaviour
{
	private void Start()
	{
		// One tile's share of the texture, for example 0.5 by 0.5 for a 2 by 2 sheet.
		this.size = new Vector2(1f / (float)this.uvAnimationTileX, 1f / (float)this.uvAnimationTileY);
		this.mat = base.GetComponent<Renderer>().material;
	}

	private void Update()
	{
		// Example with 2 by 2 at 10 fps: at time 0.35, frame 3 gives column 1, row 1 and offset
		// (0.5, 0).
		int frameIndex = (int)(Time.time * this.framesPerSecond);
		frameIndex %= this.uvAnimationTileX * this.uvAnimationTileY;
		int column = frameIndex % this.uvAnimationTileX;
		int row = frameIndex / this.uvAnimationTileX;
		// UV y runs bottom-up, so row 0 is placed at the top of the sheet.
		Vector2 offset = new Vector2((float)column * this.size.x, 1f - this.size.y - (float)row * this.size.y);
		this.mat.SetTextureOffset("_MainTex", offset);
		this.mat.SetTextureScale("_MainTex", this.size);
	}

	public int uvAnimationTileX = 2;

	public int uvAnimationTileY = 2;

	public float framesPerSecond = 10f;

	private Material mat;

	private Vector2 size;
}
