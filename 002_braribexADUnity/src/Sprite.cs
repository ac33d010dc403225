/*
 * Holds one textured rectangle given in pixel coordinates and draws it as a GL quad in the 0 to 1
 * orthographic space that LoadMatrix sets up. The setters turn pixel rectangles into normalized
 * coordinates that count upward from the bottom. Render scales the rectangle around its center and
 * reuses that result until Scale or ScreenPosition changes. Callers must call LoadMatrix,
 * UseMaterial and BeginQuad before Render, then EndQuad and RestoreMatrix after it.
 */
using UnityEngine;
public class Sprite{
	protected Material spriteMaterial;
	/// <summary>
	/// SpriteCollection copies this value into the material's _Opacity, and a change in Alpha
	/// between sprites splits a batch.
	/// </summary>
	public float Alpha = 1.0f;
	protected Rect normalizedScreenPosition;
	protected Rect pixelScreenPosition;
	protected Rect normalizedTexturePosition;

	protected float scaleFactor = 1.0f;
	protected Rect scaledScreenPosition;
	protected bool scaleIsDirty = true;

	protected Rect pixelTexturePosition;

	protected Rect uCoords;
	protected Rect vCoords;
	public Sprite(Material mat){
		spriteMaterial = mat;
		normalizedScreenPosition = new Rect (0, 0, 0, 0);
		pixelScreenPosition = new Rect (0, 0, 0, 0);
		normalizedTexturePosition = new Rect (0, 0, 0, 0);
		pixelTexturePosition = new Rect (0, 0, 0, 0);
		uCoords = new Rect (0, 0, 0,0);
		vCoords = new Rect (0, 0, 0, 0);
	}

	public Sprite(Material mat, Rect screenPosition){
		spriteMaterial = mat;
		ScreenPosition = screenPosition;
		normalizedTexturePosition = new Rect (0, 0, 0, 0);
		pixelTexturePosition = new Rect (0, 0, 0, 0);
		uCoords = new Rect (0, 0, 0, 0);
		vCoords = new Rect (0, 0, 0, 0);
	}
		
	public Sprite(Material mat, Rect screenPosition, Rect texturePosition){
		spriteMaterial = mat;
		ScreenPosition = screenPosition;
		// This runs after spriteMaterial is assigned because the setter divides by the size of the
		// material's main texture.
		TexturePosition = texturePosition;
	}

	public float Scale{
		get{ 
			return scaleFactor; 
		} set{ 
			scaleFactor = value; 
			scaleIsDirty = true;
		}
	}

	public static void UseMaterial(Material m){
		m.SetPass (0);
	}

	public void UseMaterial(){
		spriteMaterial.SetPass (0);
	}

	public Material RenderMaterial{ 
		get{ 
			return spriteMaterial;
		} set{
			spriteMaterial = value;
		}
	}

	public Rect ScreenPosition{ 
		get{ 
			return pixelScreenPosition;
		} set{ 
			float dimensionX = value.width / Screen.width;
			float dimensionY = value.height / Screen.height;
			// Pixel y grows downward from the top while the ortho space grows upward, so the top
			// edge is flipped and the height subtracted to give the bottom edge.
			float positionY = 1.0f - (value.yMin / Screen.height) - dimensionY;
			float positionX = value.xMin / Screen.width;

			pixelScreenPosition = value;
			// The Rect slots hold corners, not sizes, because width and height store the right and
			// top edges. For example, on a 1000x500 screen the pixel rect (100, 50, 200, 100)
			// gives x 0.1 and y 1 - 0.1 - 0.2 = 0.7, stored as (0.1, 0.7, 0.3, 0.9).
			normalizedScreenPosition = new Rect(positionX, positionY, positionX+dimensionX, positionY+dimensionY); 
			scaleIsDirty = true;
		}
	}

	public void SetFloat(string key, float value){
		spriteMaterial.SetFloat (key,value);
	}

	public Rect TexturePosition{ 
		get{
			return pixelTexturePosition;
		} set{
			float dimensionX = value.width / spriteMaterial.mainTexture.width;
			float dimensionY = value.height / spriteMaterial.mainTexture.height;
			float positionY = 1.0f - (value.yMin / spriteMaterial.mainTexture.height) - dimensionY;
			float positionX = value.xMin / spriteMaterial.mainTexture.width;

			pixelTexturePosition = value;
			normalizedTexturePosition = new Rect (positionX, positionY, positionX + dimensionX, positionY + dimensionY); 
			// The x, y, width and height slots pack the four corner texture coordinates as
			// bottom-left, bottom-right, top-left and top-right, and Render reads them back per
			// vertex.
			uCoords = new Rect (positionX,positionX+dimensionX,positionX,positionX+dimensionX);
			vCoords = new Rect (positionY,positionY,positionY+dimensionY,positionY+dimensionY);
		}
	}

	public void Render(){
		// Scales about the center, then renormalizes. For example, scale 2 on (100, 50, 200, 100)
		// keeps the center at (200, 100) and gives the pixel rect (0, 0, 400, 200).
		if (scaleIsDirty) {
			float width = pixelScreenPosition.width;
			float height = pixelScreenPosition.height;
			float xCenter = pixelScreenPosition.xMin+width*0.5f;
			float yCenter = pixelScreenPosition.yMin+height*0.5f;

			width *= scaleFactor;
			height *= scaleFactor;
			float xMin = xCenter - width * 0.5f;
			float yMin = yCenter - height * 0.5f;

			float newWidth = width / Screen.width;
			float newHeight = height / Screen.height;

			float newPositionY = 1.0f - (yMin / Screen.height) - newHeight;
			float newPositionX = xMin / Screen.width;

			scaledScreenPosition = new Rect (newPositionX, newPositionY, newPositionX + newWidth, newPositionY + newHeight);
			scaleIsDirty = false;
		}

		// Emits top-left, top-right, bottom-right and then bottom-left, each with its matching
		// texture corner.
		GL.TexCoord2 (uCoords.width, vCoords.width);
		GL.Vertex3 (scaledScreenPosition.xMin, scaledScreenPosition.height, 0);

		GL.TexCoord2 (uCoords.height, vCoords.height);
		GL.Vertex3 (scaledScreenPosition.width, scaledScreenPosition.height, 0);

		GL.TexCoord2 (uCoords.yMin, vCoords.yMin);
		GL.Vertex3 (scaledScreenPosition.width, scaledScreenPosition.yMin, 0);

		GL.TexCoord2 (uCoords.xMin, vCoords.xMin);
		GL.Vertex3 (scaledScreenPosition.xMin, scaledScreenPosition.yMin, 0);
	}

	public static void BeginQuad(){
		GL.Begin (GL.QUADS);
	}

	public static void EndQuad(){
		GL.End ();
	}

	public static void LoadMatrix(){
		GL.PushMatrix ();
		GL.LoadOrtho();
	}

	public static void RestoreMatrix(){
		GL.PopMatrix ();
	}
}
