/*
 * Turns this object each frame so it keeps facing along the camera found by the name "_GameCam" in
 * Awake.
 */
using UnityEngine;

public class xmToCamText : MonoBehaviour
{

    public Transform target;
    public bool liveUpdate;

    private Transform thisT;
    private Transform camT;

    // Use this for initialization
    void Awake()
    {
        this.thisT = this.transform;
        this.camT = GameObject.Find("_GameCam").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // In play mode this is always true, so the rotation updates every frame regardless of
        // liveUpdate.
        if (liveUpdate || Application.isPlaying)
            updatePosition3D();
    }

    void updatePosition3D()
    {
        thisT.rotation = Quaternion.LookRotation(-camT.forward);
    }
}
