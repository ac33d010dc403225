/*
 * Moves the object along its facing through its CharacterController at 17 units per second; it
 * does nothing without a controller.
 */
using UnityEngine;

public class MoveObjectForward : MonoBehaviour
{
    private Transform CachedTransform;
    private CharacterController CC;

    private void Start()
    {
        CachedTransform = this.gameObject.transform;
        CC = this.gameObject.GetComponent<CharacterController>();
    }

    private void Update()
    {
        if(CC != null && CachedTransform != null)
            CC.Move(CachedTransform.forward * Time.deltaTime * 17);
    }
}
