using UnityEngine;

/// <summary>
/// Turns on gravity for any rigidbody entering this trigger.
/// </summary>
public class GravityEnabledCollider : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // The body the collider is attached to, which may sit on a parent.
        other.attachedRigidbody.useGravity = true;
    }
}
