/*
 * Switches the attached camera between normal rendering and the Amnesia replacement shader each
 * time space is pressed.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Amnesia : MonoBehaviour
{
	private Shader shader;

	/// <summary>
	/// Starts false, so the first press turns the effect on.
	/// </summary>
	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/Amnesia");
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
