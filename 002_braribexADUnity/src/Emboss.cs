/*
 * Switches the attached camera between normal rendering and the Emboss replacement shader on each
 * space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Emboss : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		// Shader.Find returns null if no shader by that name is loaded.
		shader = Shader.Find("Aubergine/Replacement/Emboss");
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
