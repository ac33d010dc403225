/*
 * Chooses which transform casts the pointer ray and tints the laser by selection state. Every
 * frame, Update uses the hand transform and hides the gaze object while isConnected is true;
 * otherwise the eye transform and gaze take over. A Wave VR device-connected event separately
 * toggles the hide object. DisplayHandle turns on after three seconds in menus or at once in game.
 */
using UnityEngine;
using System.Collections;

public class HandleManager : MonoBehaviour
{

    public static HandleManager Instance;
    private bool m_prevControllerConnected;
    private bool m_prevControllerConnectedCached;
    public bool isInGame = false;
	[HideInInspector]
    public bool DisplayHandle = false;
	public bool isConnected = true;

    public Transform rayTrans;
    public Transform eyeTrans;
    public Transform handTrans;
    public GameObject Gaze;
    [SerializeField]
    private MeshRenderer Laser;
    public bool DeviceConnected;
    public GameObject hide;
    private void Awake()
    {
        // The first instance to wake becomes the shared Instance, and later ones leave it
        // unchanged.
        if (Instance == null)
        {
            Instance = this;
        }
        isConnected = true;
    }
    // Use this for initialization
    private void Start()
    {
        rayTrans = handTrans;
        if (!isInGame)
        {
			StartCoroutine (OnMainMenuStart ());
        }
        else
        {
            DisplayHandle = true;
        }
    }


    private void OnEnable()
    {
        // The laser starts red, unselected, each time the component is enabled.
        OnDisselected();
        WaveVR_Utils.Event.Listen(WaveVR_Utils.DEVICE_CONNECTED, OnDeviceConnected);
    }
    private void OnDisable()
    {
        WaveVR_Utils.Event.Remove(WaveVR_Utils.DEVICE_CONNECTED, OnDeviceConnected);
    }
    void OnDeviceConnected(params object[] args)
    {
        // The second event argument is read as the connected flag; hide is shown only while no
        // device is connected.
        DeviceConnected = (bool)args[1];
        hide.SetActive(!DeviceConnected);
    }


    private void Update()
    {
        if (!isInGame)
        {
            m_prevControllerConnected = this.isConnected;
            m_prevControllerConnectedCached = true;
            Gaze.SetActive(!isConnected);
            rayTrans = isConnected ? handTrans : eyeTrans;
        }
        else
        {
            m_prevControllerConnected = this.isConnected;
            m_prevControllerConnectedCached = true;
            Gaze.SetActive(!isConnected);
            rayTrans = isConnected ? handTrans : eyeTrans;
        }
    }
    //visually update the laser to show what it is selecting
    public void OnSelected()
    {
        Laser.material.SetColor("_EmissionColor", Color.green);
    }

    //visually update the laser to show what it isn't selecting
    public void OnDisselected()
    {
        Laser.material.SetColor("_EmissionColor", Color.red);
    }
    IEnumerator OnMainMenuStart()
    {
        yield return new WaitForSeconds(3f);
        DisplayHandle = true;
    }

}
