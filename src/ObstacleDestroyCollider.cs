/*
 * Destroys the parent of whatever enters this trigger, first killing the tweens on that parent.
 */
using UnityEngine;
using DG.Tweening;

public class ObstacleDestroyCollider : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
        DOTween.Kill(other.transform.parent);
        Destroy(other.transform.parent.gameObject);
    }
}
