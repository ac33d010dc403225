/*
 * Blends a camera's projection matrix toward a target over a set time. Each element is
 * interpolated on its own, linearly or eased with SmoothStep when inverse is set. Starting a new
 * blend stops the current one and starts from whatever matrix the camera has now. Timing uses real
 * time, so Time.timeScale does not slow the blend.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MatrixBlender : MonoBehaviour
{
    public static Matrix4x4 MatrixLerp(Matrix4x4 src, Matrix4x4 dest, float time, float duration, bool inverse)
    {
        Matrix4x4 result = new Matrix4x4();
        for (int i = 0; i < 16; i++)
        {
            if (inverse)
                result[i] = Mathf.SmoothStep(src[i], dest[i], time);
            else
                result[i] = Mathf.Lerp(src[i], dest[i], time);
        }
        return result;
    }

    private IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration, bool inverse)
    {
        float startTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startTime < duration)
        {
            GetComponent<Camera>().projectionMatrix = MatrixBlender.MatrixLerp(src, dest, (Time.realtimeSinceStartup - startTime) / duration, duration, inverse);
            yield return 1;
        }
        // Sets the exact target once time runs out, since the last frame of the loop may land
        // short of it.
        GetComponent<Camera>().projectionMatrix = dest;
        yield break;
    }

    public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration)
    {
        StopAllCoroutines();
        return StartCoroutine(LerpFromTo(GetComponent<Camera>().projectionMatrix, targetMatrix, duration, false));
    }

    public Coroutine BlendToMatrix(Matrix4x4 targetMatrix, float duration, bool inverse)
    {
        StopAllCoroutines();
        return StartCoroutine(LerpFromTo(GetComponent<Camera>().projectionMatrix, targetMatrix, duration, inverse));
    }
}
