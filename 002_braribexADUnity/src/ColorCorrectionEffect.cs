/*
 * Passes the camera image through the shader each frame, with textureRamp bound as _RampTex to
 * remap colors.
 */
using UnityEngine;

/// <summary>
/// 颜色调整
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Correction (Ramp)")]
public class ColorCorrectionEffect : ImageEffectBase
{
    public Texture textureRamp;
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetTexture("_RampTex", textureRamp);
        Graphics.Blit(source, destination, material);
    }
}
