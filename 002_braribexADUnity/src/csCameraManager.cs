/*
 * Registers the first instance as a static singleton in Awake. Start then sets both child cameras
 * to skybox clearing with the configured background color, tags them MainCamera, and exposes the
 * right one through the Camera field.
 */
using UnityEngine;

public class csCameraManager : MonoBehaviour
{
    public static csCameraManager instance;
    public Transform Camera;
    public Color CameraBackGound;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {

        // Both children must exist under this transform, or the GetComponent calls below throw.
        Transform CameraRIGHT = transform.Find("Right Camera");
        Transform CameraLeft = transform.Find("Left Camera");

        CameraRIGHT.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        CameraLeft.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
        CameraRIGHT.tag = "MainCamera";
        CameraLeft.tag = "MainCamera";
        CameraRIGHT.GetComponent<Camera>().backgroundColor = CameraBackGound;
        CameraLeft.GetComponent<Camera>().backgroundColor = CameraBackGound;
        Camera = CameraRIGHT;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
