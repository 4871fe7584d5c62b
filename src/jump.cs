/*
 * After one second, tweens this object in a single 0.5-second jump of power 2 to a fixed position.
 */
using UnityEngine;
using DG.Tweening;

public class jump : MonoBehaviour
{
    private void Start()
    {
        transform.DOJump(new Vector3(2.5f, 1.5f, -4.5f), 2, 1, .5f, false).SetDelay(1);
    }
}
