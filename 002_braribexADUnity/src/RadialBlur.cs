/*
 * Switches the attached camera between normal rendering and the RadialBlur replacement shader on
 * each space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class RadialBlur : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/RadialBlur");
    }

    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            button = !button;

			if (button)
			{
				// No replacement tag is passed with the shader.
				GetComponent<Camera>().SetReplacementShader(shader, null);
			}
			else
			{
				GetComponent<Camera>().ResetReplacementShader();
			}
        }
    }
}
