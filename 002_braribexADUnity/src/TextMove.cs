/*
 * Keeps a label facing the maze camera and, when a target is set, floating 12 units above it every
 * frame.
 */
using UnityEngine;

public class TextMove : MonoBehaviour {

    public Transform targetTransform;
    public Transform camera;
    private Transform thisT;


    void Awake()
    {
        thisT = transform;
    }

    void Start()
    {
        // Replaces any camera set in the inspector with the maze controller's main camera.
        camera = MazeController.m_Instance.mainCamera;
    }

	// Update is called once per frame
	void Update () {
        thisT.LookAt(camera);
        if( targetTransform != null )
        {
            thisT.position = targetTransform.position + Vector3.up * 12.0f;
        }

	}
}
