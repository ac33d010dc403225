/*
 * Switches the attached camera between normal rendering and the SobelEdge02 replacement shader on
 * each space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SobelEdge02 : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/SobelEdge02");
    }

    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            button = !button;

			if (button)
			{
				// Needs a Camera on this GameObject; it is looked up again on every toggle.
				GetComponent<Camera>().SetReplacementShader(shader, null);
			}
			else
			{
				GetComponent<Camera>().ResetReplacementShader();
			}
        }
    }
}
