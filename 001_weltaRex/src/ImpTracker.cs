/*
 * On each physics step, sphere-casts along the main camera's forward ray and sends HitTracking to
 * the object whose collider has the name in objectName. Start gives this component's own object
 * that name.
 */
using UnityEngine;
using weltaRex;

public class ImpTracker : MonoBehaviour {

    const string objectName = "Fema Testing";

    public float TrackingRadius = 2.5f;
    public float TrackingVisibleDistance = 10.0f;

    GameObject hitObject;
    // Use this for initialization
    void Start () {
        this.gameObject.transform.name = objectName;
        ADLogger.Instance.I("ImpTracker start ");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate()
    {
        //camera forward vector
        Transform camera = Camera.main.transform;
        Ray ray = new Ray(camera.position, camera.forward);
        
        RaycastHit[] hits = Physics.SphereCastAll(ray, TrackingRadius, TrackingVisibleDistance);

        if (hits != null && hits.Length > 0)
        {
            bool bHit = false;
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.name == objectName)
                {
                    hitObject = hit.transform.gameObject;
                    bHit = true;
                    break;
                }
            }
            // The object found by an earlier cast is kept, so it receives false on steps where
            // other colliders are hit but it is not.
            if (hitObject)
            {
                hitObject.SendMessage("HitTracking", bHit);
            }
        }
        else if (hitObject)
        {
            // When nothing is hit at all, the remembered object is told it is no longer tracked.
            hitObject.SendMessage("HitTracking", false);
        }
    }
}
