/*
 * Redraws the camera image through the shader each frame, with textureRamp as _RampTex and
 * rampOffset as _RampOffset.
 */
using UnityEngine;


/// <summary>
/// 颜色渐变屏幕
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Grayscale")]
public class GrayscaleEffect : ImageEffectBase
{
    public Texture textureRamp;
    public float rampOffset;

    private void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetTexture("_RampTex", textureRamp);
        material.SetFloat("_RampOffset", rampOffset);
        Graphics.Blit(source, destination, material);
    }
}
