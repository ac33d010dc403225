/*
 * Paints both eye cameras plain black and then loads the IslandMenu scene straight away, so this
 * scene only bridges to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class csBlank : MonoBehaviour
{

    void Start()
    {
        // Both eye cameras must be children of this object with exactly these names.
        Transform eyeR = transform.Find("Right Camera");
        Transform eyeL = transform.Find("Left Camera");
        eyeR.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
        eyeL.GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;

        eyeR.GetComponent<Camera>().backgroundColor = Color.black;
        eyeL.GetComponent<Camera>().backgroundColor = Color.black;

        SceneManager.LoadScene("IslandMenu");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
