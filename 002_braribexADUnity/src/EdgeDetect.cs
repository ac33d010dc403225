/*
 * Switches the attached camera between normal rendering and the EdgeDetect replacement shader on
 * each space press.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class EdgeDetect : MonoBehaviour
{
	private Shader shader;

	private bool button;

    private void Awake()
    {      
		shader = Shader.Find("Aubergine/Replacement/EdgeDetect");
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
