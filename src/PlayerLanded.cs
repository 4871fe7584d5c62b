/*
 * Pops an object in on landing. Starting from zero scale, it grows to ScaleSize over Duration,
 * then yoyos back to zero, taking 2×Duration overall.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerLanded : MonoBehaviour
{
    public Ease Ease;
    public float Duration = 1;
    public Vector3 ScaleSize = new Vector3(.1f, .1f, .1f);

    void Awake()
    {
        transform.localScale = Vector3.zero;
    }

    public void OnPlayerLanded()
    {
        transform.localScale = Vector3.zero;
        
        transform
            .DOScale(ScaleSize, Duration)
            .SetLoops(2, LoopType.Yoyo)
            .SetEase(Ease);
    }
}
