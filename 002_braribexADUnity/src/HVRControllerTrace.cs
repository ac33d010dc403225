/*
 * Each frame, applies a handheld controller's posture to a controller model and an event camera,
 * and lights indicator objects for the pressed buttons. It also casts a ray along the controller's
 * forward direction, drawing a line and placing a scaled anchor at the hit point or at a default
 * distance. Start lays out a static line and anchor first. The controller is fetched only on
 * Android with a handle, so elsewhere Update does nothing.
 */
using UnityEngine;
using HVRCORE;


public class HVRControllerTrace : MonoBehaviour
{
	/// <summary>
	/// This is the maximum ray length, used for the line end, the anchor placement and clamping
	/// hits. It is static, so every instance shares it.
	/// </summary>
	public static int m_DefaultDistance = 68;

	[SerializeField]
	LineRenderer m_lineRenderer;
	[SerializeField]
	Transform m_anchorTransform;
	[SerializeField]
	GameObject m_LightHomeButton;
	[SerializeField]
	GameObject m_LightBackButton;
	[SerializeField]
	GameObject m_LightTouchPad;
	[SerializeField]
	GameObject m_TriggerButton;
	public GameObject m_Controller;
	public GameObject m_EventCamera;


	/// <summary>
	/// These are static slots filled in Start. The right slot is set by an object named
	/// HvrRightController, and the left slot by any other name.
	/// </summary>
	public static IController mLeftController;
	public static IController mRightController;

	ControllerStatus m_ControllerStatus;
	Posture mControllePos;
	Quaternion mContrllerRotation;

	// control default gaze size
	Vector3 mInitGazeScale ;
	IController mController;


	Vector3 mControllerInitialPosition;
	void Start ()
	{ 
		// This is the right-hand offset, applied before the platform check so that the initial
		// line and anchor exist even off Android.
		mControllerInitialPosition = new Vector3 (0.5f, -0.5f, 0.5f);
		m_Controller.transform.localPosition = mControllerInitialPosition;
		m_lineRenderer.SetWidth (0.01f, 0.005f);
		m_lineRenderer.SetPosition (0, mControllerInitialPosition + this.transform.forward * 0.068f);

		m_lineRenderer.SetPosition (1, mControllerInitialPosition + this.transform.forward * m_DefaultDistance);


		m_anchorTransform.position = mControllerInitialPosition +m_Controller.transform.forward * m_DefaultDistance;

		m_LightHomeButton.SetActive (false);
		m_LightBackButton.SetActive (false);
		m_LightTouchPad.SetActive (false);

		mInitGazeScale = m_anchorTransform.localScale;

		// Returning here leaves mController null, which makes Update exit immediately.
		if (Application.platform != RuntimePlatform.Android)
			return;
		
		IControllerHandle controllerHandle = HvrApi.GetControllerHandle ();
		if (controllerHandle == null)
			return;
	 

		// Both branches below read the second entry, so this array needs at least two entries.
		int[] positionElements = controllerHandle.GetValidIndices ();
		for (int i = 0; i < positionElements.Length; ++i)
		{
			Debug.Log ("@@@ indices : " + positionElements [i]);

		}
		if (gameObject.name == "HvrRightController")
		{
			mRightController = controllerHandle.GetControllerByIndex(positionElements[1]);
			mController = mRightController;
			// Update reapplies this offset as the model's local position every frame, so the sign
			// of x sets the hand side.
			mControllerInitialPosition = new Vector3 (0.5f, -0.5f, 0.5f);
		}
		else
		{
			mLeftController = controllerHandle.GetControllerByIndex(positionElements[1]);
			mController = mLeftController;
			mControllerInitialPosition = new Vector3 (-0.5f, -0.5f, 0.5f);
		}
	}

	void OnApplicationPause(bool isPause)
	{
		if (!isPause && Application.platform == RuntimePlatform.Android)
		{

		}
	}
	// update the controller state and rotation each frame
	void Update ()
	{
		if (Application.platform != RuntimePlatform.Android || mController == null)
		{
			return;
		} 
		bool isControllerConnected = false;
		m_ControllerStatus = mController.GetControllerStatus ();
		// Only Connected sets the flag, so the buttons, pose and ray update only when the status
		// is exactly Connected.
		switch (m_ControllerStatus)
		{
			case ControllerStatus.Disconnected :
				Debug.Log ("Controller Disconnected");
				break;
			case ControllerStatus.Scanning:
				Debug.Log ("Controller Scanning");
				break;
			case ControllerStatus.Connecting:
				Debug.Log ("Controller Connecting");
				break;
			case ControllerStatus.Connected:
				isControllerConnected = true;
				break;
			case ControllerStatus.Ready:
				break;
		}
		if (!isControllerConnected)
			return;

		if (mController.IsButtonPressed (ButtonType.ButtonHome))
		{
			m_LightHomeButton.SetActive (true);
		}
		else
		{
			m_LightHomeButton.SetActive (false);
		}

		if (mController.IsButtonPressed (ButtonType.ButtonBack))
		{
			m_LightBackButton.SetActive (true);
		}
		else
		{
			m_LightBackButton.SetActive (false);
		}

		if (mController.IsButtonPressed (ButtonType.ButtonTouchPad))
		{
			m_LightTouchPad.SetActive (true);
		}
		else
		{
			m_LightTouchPad.SetActive (false);
		}

		if (mController.IsButtonPressed (ButtonType.ButtonTrigger))
		{
			m_TriggerButton.SetActive (true);
		}
		else
		{
			m_TriggerButton.SetActive (false);
		}

		// The model takes only the rotation and keeps its fixed offset, while the event camera
		// takes both rotation and position.
		mController.GetPosture (ref mControllePos);
		m_Controller.transform.localRotation = mControllePos.rotation;
		m_Controller.transform.localPosition = mControllerInitialPosition; 

		mContrllerRotation = mControllePos.rotation;
		m_EventCamera.transform.localRotation = mContrllerRotation;
		m_EventCamera.transform.localPosition = mControllePos.position;


		Vector3 position;
		float distance;
		position = m_Controller.transform.forward;
		distance = m_DefaultDistance;

		RaycastHit hit;
		// The ray starts 0.068 along forward, matching the line's start point.
		if (Physics.Raycast (m_Controller.transform.position+position* 0.068f,position, out hit))
		{
			// Hits beyond the default are clamped, then drawn 0.3 short. For example, a hit at 100
			// puts the anchor at 67.7, and a hit at 5 puts it at 4.7.
			distance = hit.distance;
			if (distance > m_DefaultDistance)
				distance = m_DefaultDistance;
			m_anchorTransform.position = m_Controller.transform.position + position * (distance - 0.3f);

			m_lineRenderer.SetPosition (0, m_Controller.transform.position + position * 0.068f);
			m_lineRenderer.SetPosition (1, m_Controller.transform.position+position * (distance-0.3f));
		}
		else
		{
			m_anchorTransform.position = m_Controller.transform.position + position * distance;
			m_lineRenderer.SetPosition (0, m_Controller.transform.position + position * 0.068f);
			m_lineRenderer.SetPosition (1, m_Controller.transform.position+position * distance);
		}


		// Scale grows with distance. A hit at 10.3 gives 0.5, and a miss uses 68, giving 3.385,
		// even though the anchor sits at the full 68.
		m_anchorTransform.localScale =(distance-0.3f)*0.05f* new Vector3 (1, 1, 1);
	}
}
