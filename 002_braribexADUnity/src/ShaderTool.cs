/*
 * Animates a float shader property on this object's material and can echo the property's current
 * value into PropertyValue as text. Start caches the material, and Update writes the value every
 * frame while the property exists.
 */
using UnityEngine;

public class ShaderTool : MonoBehaviour
{
	private void Start()
	{
		this.CachedMaterial = base.gameObject.GetComponent<Renderer>().material;
	}

	private void Update()
	{
		if (this.CachedMaterial != null)
		{
			if (this.DebugProperty)
			{
				// Reads the value before this frame's write, so it shows the previous frame's
				// value.
				this.UpdatePropertyValue();
			}
			if (this.CachedMaterial.HasProperty(this.PropertyName))
			{
				// Rises by 0.1 per second and wraps, so it sweeps 0 to 1 every 10 seconds.
				this.incrementValue += Time.deltaTime * 0.1f;
				this.incrementValue %= 1f;
				// The float is written whatever PropertyType says.
				this.CachedMaterial.SetFloat(this.PropertyName, this.incrementValue);
			}
		}
	}

	private void UpdatePropertyValue()
	{
		if (this.CachedMaterial.HasProperty(this.PropertyName))
		{
			// PropertyType selects only which getter is used for the text in PropertyValue.
			switch (this.PropertyType)
			{
			case ShaderTool.Types.COLOR:
				this.PropertyValue = this.CachedMaterial.GetColor(this.PropertyName).ToString();
				break;
			case ShaderTool.Types.FLOAT:
				this.PropertyValue = this.CachedMaterial.GetFloat(this.PropertyName).ToString();
				break;
			case ShaderTool.Types.TEXTURE:
				Texture texture = this.CachedMaterial.GetTexture(this.PropertyName);
				this.PropertyValue = (texture != null) ? texture.ToString() : string.Empty;
				break;
			case ShaderTool.Types.TEXTURE_OFFSET:
				this.PropertyValue = this.CachedMaterial.GetTextureOffset(this.PropertyName).ToString();
				break;
			case ShaderTool.Types.TEXTURE_SCALE:
				this.PropertyValue = this.CachedMaterial.GetTextureScale(this.PropertyName).ToString();
				break;
			case ShaderTool.Types.VECTOR:
				this.PropertyValue = this.CachedMaterial.GetVector(this.PropertyName).ToString();
				break;
			}
		}
	}

	public bool DebugProperty;

	public Material CachedMaterial;

	public string PropertyName;

	public ShaderTool.Types PropertyType;

	public string PropertyValue;

	private float incrementValue;

	public enum Types
	{
		COLOR,
		FLOAT,
		TEXTURE,
		TEXTURE_OFFSET,
		TEXTURE_SCALE,
		VECTOR
	}
}
