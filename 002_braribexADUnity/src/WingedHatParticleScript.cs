/*
 * Switches a particle emitter on while the Owner transform is moving and off when it stands still
 * or is missing, sampling the position every 0.1 seconds in a coroutine started from Start.
 */
using System.Collections;
using UnityEngine;

public class WingedHatParticleScript : MonoBehaviour
{
    public ParticleEmitter emitter;
    public Transform Owner;
    Vector3 lastPosition;

    IEnumerator Start()
    {
        // Starting from the origin means the first sample emits unless the owner begins exactly at
        // the origin.
        lastPosition = new Vector3(0.0f, 0.0f, 0.0f);

        while (true)
        {
            if (Owner != null)
            {
                if (Owner.position != lastPosition)
                {
                    emitter.emit = true;
                }
                else
                {
                    emitter.emit = false;
                }

                lastPosition = Owner.position;
            }
            else
            {
                emitter.emit = false;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
}
