/*
 * Switches the attached camera between normal rendering and the Ripple replacement shader on each
 * space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Ripple : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/Ripple");
    }

    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            // Flips on the key-down frame only, so holding space toggles once.
            button = !button;

			if (button)
			{
				GetComponent<Camera>().SetReplacementShader(shader, null);
			}
			else
			{
				GetComponent<Camera>().ResetReplacementShader();
			}
        }
    }
}
