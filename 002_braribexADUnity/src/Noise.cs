/*
 * Switches the attached camera between normal rendering and the Noise replacement shader on each
 * space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Noise : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/Noise");
    }

    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            button = !button;

			if (button)
			{
				GetComponent<Camera>().SetReplacementShader(shader, null);
			}
			else
			{
				// ResetReplacementShader returns the camera to each object's own shaders.
				GetComponent<Camera>().ResetReplacementShader();
			}
        }
    }
}
