/*
 * Holds a background Renderer reference and does nothing on start.
 */
using UnityEngine;

public class LoadingScreenController : MonoBehaviour
{
    public Renderer Background;

    private void Start()
    {

    }
}
