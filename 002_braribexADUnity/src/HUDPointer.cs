/*
 * Shows an edge-of-screen arrow sprite toward a target transform while the target is near its
 * owner but none of its renderers is visible. The constructor pushes the arrow onto a layer and
 * records the target's renderers once. UpdatePosition checks visibility, fades the arrow by
 * distance, and places one of four directional textures along a screen edge according to GetAngle.
 * Clear takes the arrow off the layer, after which UpdatePosition does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class HUDPointer
{
	public int Layer;
	public Material Material;
	public Sprite Arrow;
	public Rect TexturePositionUp;
	public Rect TexturePositionDown;
	public Rect TexturePositionLeft;
	public Rect TexturePositionRight;
	public Rect ScreenPosition;	
	public Transform Target;
	public Transform Owner;
	/// <summary>
	/// Compared against squared distance in UpdatePosition, so the arrow shows only within the
	/// square root of 5400, about 73.5 world units.
	/// </summary>
	public float MaxDistance = 5400;
	public float MinDistance = 1600;

	List<Renderer> TargetRenderers;

	public HUDPointer (int layer, Material mat, Transform target, Transform owner, Rect texturePositionUp, Rect texturePositionDown, Rect texturePositionLeft, Rect texturePositionRight)
	{
		Layer = layer;		
		ScreenPosition = new Rect ();
		Material = mat;
		Arrow = new Sprite (Material);
		SpriteCollection.PushBack (Layer, Arrow);
		Target = target;
		Owner = owner;
		TexturePositionUp = new Rect (texturePositionUp);
		TexturePositionDown = new Rect (texturePositionDown);
		TexturePositionLeft = new Rect (texturePositionLeft);
		TexturePositionRight = new Rect (texturePositionRight);

		TargetRenderers = new List<Renderer> ();
		// Renderers are gathered once from the target and its children, so ones added later are
		// not checked; Target must be non-null here.
		foreach (Renderer r in Target.gameObject.GetComponentsInChildren<Renderer>()) {
			TargetRenderers.Add (r);
		}
	}
	
	public void UpdatePosition ()
	{
		if (Arrow != null) {
			if (Owner != null && Target != null) {
				bool show = false;
				// Any single visible renderer hides the arrow; a destroyed renderer compares equal
				// to null and is skipped.
				foreach (Renderer r in TargetRenderers) {
					if ((r != null) && r.isVisible)
						show = true;
				}
				
				float sqrDistance = (Owner.position - Target.position).sqrMagnitude;
				if (sqrDistance<MaxDistance && !show) {
					// Alpha falls linearly with squared distance: at 2700 it is 0.5, and it
					// approaches 0 near MaxDistance.
					Arrow.Alpha = 1-(sqrDistance/MaxDistance);

					// Only x and z are used, so height differences do not affect the direction.
					float angle = GetAngle (Owner.position.x, Owner.position.z, Target.position.x, Target.position.z);
				
					//Left
					if (angle <= -225 && angle >= -270) {
						// GetAngle returns values in (-270, 90]. This branch and the next cover
						// the band around -270 and 90, which are the same direction. 0.022222 is
						// about 1/45, so the arrow slides along the right edge from the middle at
						// -270 to the bottom at -225, and from the top at 45 to the middle at 90.
						Arrow.TexturePosition = TexturePositionLeft;
						float halfH = Screen.height * 0.5f;						
						Arrow.ScreenPosition = new Rect (Screen.width - Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							halfH + (angle + 270) * 0.022222f * halfH - Arrow.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, 
							Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							Arrow.TexturePosition.height * GUIAtlas.AspectMod.y);
					}

					else if (angle <= 90 && angle > 45) {
						Arrow.TexturePosition = TexturePositionLeft;
						float halfH = Screen.height * 0.5f;						
						Arrow.ScreenPosition = new Rect (Screen.width - Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							(angle - 45f) * 0.022222f * halfH - Arrow.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, 
							Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							Arrow.TexturePosition.height * GUIAtlas.AspectMod.y);
					}
				
					//Down
					if (angle <= 45 && angle > -45) {
						// A separate if chain starts here; the ranges do not overlap, so at most
						// one branch sets the arrow. 0.0111111 is about 1/90, which maps -45..45
						// across the top edge from left to right, so angle 0 sits at top center.
						Arrow.TexturePosition = TexturePositionDown;
						Arrow.ScreenPosition = new Rect (Screen.width * ((angle + 45) * 0.0111111f) - Arrow.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, 
							0, 
							Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							Arrow.TexturePosition.height * GUIAtlas.AspectMod.y);
					}
				
					//Right
					else if (angle <= -45 && angle > -135) {
						// Left edge: -45 maps to the top and -135 to the bottom.
						Arrow.TexturePosition = TexturePositionRight;
						Arrow.ScreenPosition = new Rect (0, 
							Screen.height * (1-((angle + 135) * 0.0111111f)) - Arrow.TexturePosition.height * 0.5f * GUIAtlas.AspectMod.y, 
							Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							Arrow.TexturePosition.height * GUIAtlas.AspectMod.y);
					}
				
					//Up
					else if (angle <= -135 && angle > -225) {
						// Bottom edge: -225 maps to the right side and -135 to the left.
						Arrow.TexturePosition = TexturePositionUp;
						Arrow.ScreenPosition = new Rect (Screen.width * (1-((angle + 225) * 0.0111111f)) - Arrow.TexturePosition.width * 0.5f * GUIAtlas.AspectMod.x, 
							Screen.height - Arrow.TexturePosition.height * GUIAtlas.AspectMod.y, 
							Arrow.TexturePosition.width * GUIAtlas.AspectMod.x, 
							Arrow.TexturePosition.height * GUIAtlas.AspectMod.y);
					}

				} 
				else {
					// Hidden while the target is out of range or on screen.
					Arrow.Alpha = 0;
				}

			} else {
				Arrow.Alpha = 0;
			}
		}

	}
	
	public float GetAngle (float X1, float Y1, float X2, float Y2)
	{
		// The angle is measured in degrees from the +Y axis toward +X. Equal y values return ±90
		// directly, which avoids dividing by zero.
		if (Y2 == Y1)
			return (X1 > X2 ? -90 : 90);
		if (X2 == X1)
			return (Y2 > Y1 ? 0 : -180);
		
		float TanTETA = (X2 - X1) / (Y2 - Y1); // the tangent of the angle
		double ATAN = Mathf.Atan (TanTETA) * 57.2958; // convert radians to degrees
		// When the target lies toward -Y, the arctangent is shifted by -180, giving the (-270,
		// -90) half. Example: (0,0) to (1,-1) gives atan(-1) = -45, then -225.
		if ((Y2 - Y1) < 0)
			ATAN -= 180;
		return (float)ATAN;
	}

	public void Clear ()
	{
		if (Arrow != null) {
			SpriteCollection.Remove (Layer, Arrow);
			// Nulling the arrow turns later UpdatePosition and Clear calls into no-ops.
			Arrow = null;
		}
	}

}
