/*
 * Switches the attached camera between normal rendering and the SobelEdge03 replacement shader on
 * each space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SobelEdge03 : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		// Shader.Find returns null if no shader by that name is loaded.
		shader = Shader.Find("Aubergine/Replacement/SobelEdge03");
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
				GetComponent<Camera>().ResetReplacementShader();
			}
        }
    }
}
