/*
 * While enabled, loops the scale between its Awake value and that value times ScaleMultiplier, for
 * example 1 to 1.25 over 2 seconds and back. Disabling kills the tween, and enabling restarts it.
 */
using DG.Tweening;
using UnityEngine;

public class Pulse : MonoBehaviour
{
    public float ScaleMultiplier = 1.25f;
    public float TimeToMaxSize = 2;
    public Ease EaseMode = Ease.Linear;
    private Vector3 m_OrginalScale;


    void Awake()
    {
        m_OrginalScale = transform.localScale;
    }

    void OnEnable()
    {
        transform.localScale = m_OrginalScale;
        transform.DOScale(m_OrginalScale * ScaleMultiplier, TimeToMaxSize).SetEase(EaseMode).SetLoops(-1, LoopType.Yoyo);
    }

    void OnDisable()
    {
        transform.DOKill(true);
    }
}
