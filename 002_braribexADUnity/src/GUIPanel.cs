/*
 * Builds a nine-slice panel: one sprite per entry of an atlas map, all pushed onto a single sprite
 * layer, then laid out as a center, four edges and four corners around a center point. The
 * constructor creates the sprites and their texture rectangles, but screen rectangles are only set
 * once RebuildPanel runs, which SetSize and SetPosition call after storing their value. Alpha
 * changes reach every slice, either at once or through SelrolinGUIInterpolation, and Clear takes
 * the sprites back off the layer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Creates a panel with textured borders.
/// </summary>
public class GUIPanel
{
	/// <summary>
	/// A collection of all the sprites that make up the panel.
	/// </summary>
	public Dictionary<string, Sprite> Slices;

	/// <summary>
	/// Sprite layer the slices were pushed to; Clear removes them from whatever layer this holds at
	/// that time.
	/// </summary>
	public int Layer;
	/// <summary>
	/// Center of the panel in screen coordinates; RebuildPanel spreads the slices out around it.
	/// </summary>
	public Vector2 Position;
	/// <summary>
	/// Full outer size with borders included; the center slice gets what remains after subtracting
	/// the border widths and heights.
	/// </summary>
	public Vector2 Size;
	public Material MaterialAtlas;
	/// <summary>
	/// Key to atlas rectangle; its keys become the keys of Slices, and RebuildPanel and Clear
	/// expect the nine keys CC, CL, CR, TC, TL, TR, BC, BL and BR.
	/// </summary>
	public Dictionary<string, Rect> SliceAtlas;

	private enum Dockmodes
	{
		TOPLEFT = 0,
		TOP,
		TOPRIGHT,
		LEFT,
		CENTER,
		RIGHT,
		BOTTOMLEFT,
		BOTTOM,
		BOTTOMRIGHT
	};

	/// <summary>
	/// Last alpha set or targeted; AnimateAlpha uses it as the start value of each fade.
	/// </summary>
	private float cAlpha = 1f;

	public GUIPanel (int layer, Material mat, Dictionary<string, Rect> map)
	{
		Layer = layer;
		Position = new Vector2 ();
		Size = new Vector2 ();
		MaterialAtlas = mat;

		SliceAtlas = map;

		Slices = new Dictionary<string, Sprite> ();

		// Each sprite is pushed onto the layer and given a copy of its atlas rectangle. Map keys
		// beyond the nine are kept as slices too, but RebuildPanel never positions them.
		foreach (KeyValuePair<string, Rect> pair in SliceAtlas) {
			Sprite s = new Sprite (MaterialAtlas);
			
			SpriteCollection.PushBack (Layer, s);
			s.TexturePosition = new Rect (pair.Value);
			Slices.Add (pair.Key, s);
		}

	}

	public void Clear ()
	{
		foreach (KeyValuePair<string, Sprite> pair in Slices) {
			SpriteCollection.Remove (Layer, pair.Value);
		}
		
		// The indexer keeps the nine keys but drops the sprite references; a key missing from the
		// map is added with a null value rather than throwing.
		Slices ["CC"] = null;
		Slices ["CL"] = null;
		Slices ["CR"] = null;
		Slices ["TC"] = null;
		Slices ["TL"] = null;
		Slices ["TR"] = null;
		Slices ["BC"] = null;
		Slices ["BL"] = null;
		Slices ["BR"] = null;
	}

	public void RebuildPanel ()
	{
		// Border thickness comes from the edge slices' atlas sizes scaled by GUIAtlas.AspectMod,
		// and the corners reuse these values instead of their own sizes. Example: with AspectMod
		// (1,1), CL and CR 20 wide, TC and BC 16 high and Size 660x300, cW is 620 and cH is 268.
		float leftWidth = Slices ["CL"].TexturePosition.width * GUIAtlas.AspectMod.x;
		float rightWidth = Slices ["CR"].TexturePosition.width * GUIAtlas.AspectMod.x;
		float topHeight = Slices ["TC"].TexturePosition.height * GUIAtlas.AspectMod.y;
		float botHeight = Slices ["BC"].TexturePosition.height * GUIAtlas.AspectMod.y;
		
		float cW = Size.x - (leftWidth + rightWidth);
		float cH = Size.y - (topHeight + botHeight);


		//----------------------------------------------------------------------
		// Build Center
		Slices ["CC"].ScreenPosition = new Rect (Position.x - cW * 0.5f, 
		                                         Position.y - cH * 0.5f, 
		                                         cW,
		                                         cH);
		
		// Y grows downward, so upper rows get Position.y minus half the center height. Continuing
		// the example with Position (512,384): CC spans x 202..822 and y 250..518, CL starts at x
		// 182 with width 20, and CR starts at x 822.
		Slices ["CL"].ScreenPosition = new Rect (Position.x - (cW * 0.5f + leftWidth), 
		                                         Position.y - cH * 0.5f, 
		                                         leftWidth,
		                                         cH);

		Slices ["CR"].ScreenPosition = new Rect (Position.x + (cW * 0.5f),
		                                         Position.y - cH * 0.5f,
		                                         rightWidth,
		                                         cH);
		
		//----------------------------------------------------------------------
		// Build Top
		Slices ["TC"].ScreenPosition = new Rect (Position.x - cW * 0.5f,
		                                         Position.y - (cH * 0.5f + topHeight),
		                                         cW,
		                                         topHeight);

		Slices ["TL"].ScreenPosition = new Rect (Position.x - (cW * 0.5f + leftWidth),
		                                         Position.y - (cH * 0.5f + topHeight),
		                                         leftWidth,
		                                         topHeight);
		
		Slices ["TR"].ScreenPosition = new Rect (Position.x + (cW * 0.5f),
		                                         Position.y - (cH * 0.5f + topHeight),
		                                         rightWidth,
		                                         topHeight);
		
		//----------------------------------------------------------------------
		// Build Bottom
		Slices ["BC"].ScreenPosition = new Rect (Position.x - cW * 0.5f,
		                                         Position.y + cH * 0.5f,
		                                         cW,
		                                         botHeight);
		
		// The bottom row starts where the center slice ends, at Position.y plus half of cH.
		Slices ["BL"].ScreenPosition = new Rect (Position.x - (cW * 0.5f + leftWidth),
		                                         Position.y + cH * 0.5f,
		                                         leftWidth,
		                                         botHeight);
		
		Slices ["BR"].ScreenPosition = new Rect (Position.x + (cW * 0.5f),
		                                         Position.y + cH * 0.5f,
		                                         rightWidth,
		                                         botHeight);

	}

	public void SetSize (Vector2 size)
	{
		// Each setter rebuilds every slice, so calling SetSize and then SetPosition lays the panel
		// out twice.
		Size = new Vector2 (size.x, size.y);
		RebuildPanel ();
	}

	public void SetPosition (Vector2 position)
	{
		Position = new Vector2 (position.x, position.y);
		RebuildPanel ();
	}

	public void SetAlpha (float alpha)
	{
		cAlpha = alpha;

		// Applies immediately to every slice in the dictionary.
		foreach (Sprite s in Slices.Values) {
			s.Alpha = cAlpha;
		}
	}

	public void AnimateAlpha (float TargetAlpha, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType)
	{

		// Every slice fades from the stored cAlpha to TargetAlpha over Duration; only the x
		// component of the vectors carries the alpha value.
		foreach (Sprite s in Slices.Values) {
			SelrolinGUIInterpolation.InterpolateGUI (s, 
			                                    SelrolinGUIInterpolation.ModTypes.ALPHA, 
			                                    InterpolationType, 
			                                    new Vector3 (cAlpha, 0, 0), 
			                                    new Vector3 (TargetAlpha, 0, 0),  
			                                    Duration);

		}

		// Stored at once rather than when the fade ends, so a second call made mid-fade starts
		// from this target.
		cAlpha = TargetAlpha;
	}

	public void AnimatePosition (Vector3 MoveVector, float Duration, SelrolinGUIInterpolation.InterpolationTypes InterpolationType)
	{

		// Each slice gets the same zero-to-MoveVector interpolation, so the panel moves as one.
		// Position is left unchanged, so a later RebuildPanel lays the slices out from the stored
		// Position again.
		foreach (Sprite s in Slices.Values) {
			SelrolinGUIInterpolation.InterpolateGUI (s, 
				SelrolinGUIInterpolation.ModTypes.POSITION, 
				InterpolationType, 
				new Vector3 (0, 0, 0), 
				MoveVector,  
				Duration);

		}
	}
}
