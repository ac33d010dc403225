/*
 * Switches the attached camera between normal rendering and the SobelEdge01 replacement shader on
 * each space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SobelEdge01 : MonoBehaviour
{
	private Shader shader;

	/// <summary>
	/// Starts false, so the first press turns the effect on.
	/// </summary>
	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/SobelEdge01");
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
