/*
 * Turns this object from mouse movement: each frame it adds the scaled Mouse X and Mouse Y axes to
 * stored yaw and pitch angles, clamps them and sets the local rotation to the rotation captured at
 * Start followed by the yaw and then the pitch. The axes setting limits it to yaw only or pitch
 * only.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    /// <summary>
    /// These limits act only inside ±60 degrees, because the clamp helpers first cut the angle to
    /// that range; the default ±360 therefore leaves yaw at ±60.
    /// </summary>
    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;



    /// <summary>
    /// Accumulated angles are kept here rather than read back from the transform, so any other
    /// change to localRotation is overwritten the next frame.
    /// </summary>
    private float rotationX = 0f;
    private float rotationY = 0f;

    private Quaternion originalRotation;

    void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            // Read the mouse input axis
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

            rotationX = ClampAngleX(rotationX, minimumX, maximumX);
            rotationY = ClampAngleY(rotationY, minimumY, maximumY);

            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            // Pitch turns about Vector3.left, so a positive Mouse Y raises the view; applying yaw
            // before pitch keeps the horizon level.
            Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);

            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
        else if (axes == RotationAxes.MouseX)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;


            rotationX = ClampAngleX(rotationX, minimumX, maximumX);

            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);

            transform.localRotation = originalRotation * xQuaternion;
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

            rotationY = ClampAngleY(rotationY, minimumY, maximumY);

            Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, Vector3.left);

            transform.localRotation = originalRotation * yQuaternion;
        }
    }

    void Start()
    {
        // Make the rigid body not change rotation
        if (GetComponent<Rigidbody>())
        {
            // Frozen so physics does not rotate the body against the mouse.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        // All later rotations are relative to this starting orientation.
        originalRotation = transform.localRotation;
    }

    /// <summary>
    /// With min -30 and max 90, an input of 75 is first cut to 60 and then stays 60, since it lies
    /// in range.
    /// </summary>
    public static float  ClampAngleX(float angle, float min, float max)
    {
        if(angle < -60f)
            angle = -60f;
        if(angle > 60f)
            angle = 60f;
        return Mathf.Clamp(angle, min, max);
    }

    public static float  ClampAngleY(float angle, float min, float max)
    {
        if(angle < -60f)
            angle = -60f;
        if(angle > 60f)
            angle = 60f;
        return Mathf.Clamp(angle, min, max);
    }

    public static float  ClampAngle(float angle, float min, float max)
    {
        // Shifts by 360 at most once before clamping, so -400 becomes -40.
        if(angle < -360F)
        {
            angle += 360F;
        }

        if(angle > 360F)
        {
            angle -= 360F;
        }

        return Mathf.Clamp(angle, min, max);
    }

}
