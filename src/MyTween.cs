/*
 * Slides a UI element in from one side of its parent canvas each time it is enabled, and can slide
 * it back out. Awake records the element's resting position and an off-screen X one canvas width
 * away. Show snaps the element to that X and tweens it home; Hide tweens it back out and runs an
 * optional callback.
 */
using DG.Tweening;
using UnityEngine;

public class MyTween : MonoBehaviour
{
    public eSide Side;
    public Ease Ease = Ease.OutQuad;
    public float Duration = 1;

    private Canvas m_Canvas;
    private Vector3 m_OrginalLocalPosition;
    private float m_TweenOffsetScreenLocalPositionX;

    void Awake()
    {
        m_Canvas = GetComponentInParent<Canvas>();
        m_OrginalLocalPosition = this.transform.localPosition;

        float canvasWidth = m_Canvas.GetComponent<RectTransform>().rect.width;
        // Right side gives a positive offset, any other side a negative one; for a canvas 1080
        // wide that is 1080 or -1080.
        m_TweenOffsetScreenLocalPositionX = Side == eSide.Right ? canvasWidth : -canvasWidth;        
    }

    private void OnEnable()
    {
        Show();
    }

    public void Show()
    {
        // Killing running tweens first stops a half-finished Hide from fighting the new slide-in.
        this.transform.DOKill();
        this.transform.SetLocalX(m_TweenOffsetScreenLocalPositionX);

        // SetUpdate(false) keeps the tween on scaled time, so it follows Time.timeScale.
        this.transform.DOLocalMoveX(m_OrginalLocalPosition.x, Duration).SetEase(Ease).SetDelay(0.1f).SetUpdate(false);
    }

    public void Hide(TweenCallback i_Callback = null)
    {
        this.transform.DOLocalMoveX(m_TweenOffsetScreenLocalPositionX, Duration).SetEase(Ease).OnComplete(i_Callback).SetUpdate(false);
    }
}
