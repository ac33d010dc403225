/*
 * Filters the camera image with the edge shader; threshold is passed squared, so 0.2 becomes 0.04
 * in _Treshold.
 */
using UnityEngine;

/// <summary>
/// 边缘侦测
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Edge Detection (Color)")]
public class EdgeDetectEffect : ImageEffectBase
{
    public float threshold = 0.2f;
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        material.SetFloat("_Treshold", threshold * threshold);
        Graphics.Blit(source, destination, material);
    }
}
