/*
 * Spins about the Y axis at 1000 degrees per second and destroys itself after one second.
 */
using UnityEngine;
using System.Collections;

public class StaticSphere : MonoBehaviour {
    Transform CachedTransform;

	IEnumerator Start () {
        // Start runs before the first Update, so the cached transform is set in time.
        CachedTransform = transform;

        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    void Update() {
        CachedTransform.eulerAngles += new Vector3(0, 1000, 0) * Time.deltaTime;
    }
}
