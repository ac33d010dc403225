/*
 * Colour helpers: converting 0 to 255 channel values to Unity colours, rotating a texture, and
 * fixed slot colour tables.
 */
using System;
using UnityEngine;

public static class ColorUtil
{
	/// <summary>
	/// Scales each channel from 0 to 255 into 0 to 1; for example 255, 128, 0, 255 gives (1, about
	/// 0.502, 0, 1).
	/// </summary>
	public static Color Convert(float red, float green, float blue, float alpha)
	{
		Color result = new Color(0f, 0f, 0f, 1f)
		{
			r = red / 255f,
			g = green / 255f,
			b = blue / 255f,
			a = alpha / 255f
		};
		return result;
	}

	/// <summary>
	/// Rotates the image by angle degrees about its centre into a new texture of the same size by
	/// mapping each destination pixel back to a source position.
	/// </summary>
	public static Texture2D RotateTexture(Texture2D tex, float angle)
	{
		Texture2D rotated = new Texture2D(tex.width, tex.height);
		// The start is the first pixel's centre (0.5 - w/2, 0.5 - h/2) rotated and moved back by half
		// the size, so the rotation pivots on the texture centre.
		float startX = ColorUtil.rot_x(angle, 0.5f - tex.width / 2f, 0.5f - tex.height / 2f) + tex.width / 2f;
		float startY = ColorUtil.rot_y(angle, 0.5f - tex.width / 2f, 0.5f - tex.height / 2f) + tex.height / 2f;
		// Unit steps rotated once up front, so the loops only add them and need no trigonometry
		// per pixel.
		float rowStepX = ColorUtil.rot_x(angle, 1f, 0f);
		float rowStepY = ColorUtil.rot_y(angle, 1f, 0f);
		float columnStepX = ColorUtil.rot_x(angle, 0f, 1f);
		float columnStepY = ColorUtil.rot_y(angle, 0f, 1f);
		float columnX = startX;
		float columnY = startY;
		for (int i = 0; i < tex.width; i++)
		{
			float sampleX = columnX;
			float sampleY = columnY;
			for (int j = 0; j < tex.height; j++)
			{
				// Positions that land outside the source come back as Color.clear from getPixel.
				rotated.SetPixel(i, j, ColorUtil.getPixel(tex, sampleX, sampleY));
				sampleX += columnStepX;
				sampleY += columnStepY;
			}
			columnX += rowStepX;
			columnY += rowStepY;
		}
		// SetPixel writes are not visible until Apply uploads them.
		rotated.Apply();
		return rotated;
	}

	private static Color getPixel(Texture2D tex, float x, float y)
	{
		int pixelX = (int)Mathf.Floor(x);
		int pixelY = (int)Mathf.Floor(y);
		Color result;
		// Any coordinate below zero or past the width or height gives a transparent pixel.
		if (pixelX >= tex.width || pixelX < 0 || pixelY >= tex.height || pixelY < 0)
		{
			result = Color.clear;
		}
		else
		{
			result = tex.GetPixel(pixelX, pixelY);
		}
		return result;
	}

	/// <summary>
	/// rot_x and rot_y are the two rows of a 2D rotation by angle degrees; for example angle 90
	/// maps (1, 0) to (0, 1).
	/// </summary>
	private static float rot_x(float angle, float x, float y)
	{
		float cos = Mathf.Cos(angle / 180f * 3.1415927f);
		float sin = Mathf.Sin(angle / 180f * 3.1415927f);
		return x * cos + y * -sin;
	}

	private static float rot_y(float angle, float x, float y)
	{
		float cos = Mathf.Cos(angle / 180f * 3.1415927f);
		float sin = Mathf.Sin(angle / 180f * 3.1415927f);
		return x * sin + y * cos;
	}

	public static Color RedSlot0 = new Color(1f, 0.14f, 0.14f);

	public static Color RedSlot1 = new Color(0.95f, 0.25f, 0.24f);

	public static Color RedSlot2 = new Color(0.97f, 0.52f, 0.17f);

	public static Color RedSlot3 = new Color(1f, 0.34f, 0.4f);

	public static Color RedSlot4 = new Color(1f, 0.73f, 0f);

	public static Color BlueSlot0 = new Color(0.14f, 0.22f, 1f);

	public static Color BlueSlot1 = new Color(0.33f, 0.54f, 1f);

	public static Color BlueSlot2 = new Color(0.14f, 0.78f, 1f);

	public static Color BlueSlot3 = new Color(0.59f, 0.35f, 1f);

	public static Color BlueSlot4 = new Color(0.27f, 1f, 0.7f);

	/// <summary>
	/// Repeats the slot colours above in order, red 0 to 4 at indices 0 to 4 and blue 0 to 4 at 5
	/// to 9, so the two must be edited together.
	/// </summary>
	public static Color[] SlotColors = new Color[]
	{
		new Color(1f, 0.14f, 0.14f),
		new Color(0.95f, 0.25f, 0.24f),
		new Color(0.97f, 0.52f, 0.17f),
		new Color(1f, 0.34f, 0.4f),
		new Color(1f, 0.73f, 0f),
		new Color(0.14f, 0.22f, 1f),
		new Color(0.33f, 0.54f, 1f),
		new Color(0.14f, 0.78f, 1f),
		new Color(0.59f, 0.35f, 1f),
		new Color(0.27f, 1f, 0.7f)
	};
}
