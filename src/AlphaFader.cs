/*
 * Tweens the renderer material's _TintColor to white at DestinationAlpha and back forever (Yoyo,
 * -1 loops), taking Duration seconds each way.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class AlphaFader : MonoBehaviour
{
    public Renderer Renderer;

    public float Duration = 1.0f;
    public float DestinationAlpha = 30.0f;

    public Ease Ease = Ease.Linear;

    // Start is called before the first frame update
    void Start()
    {
        if (Renderer != null)
        {
            // DestinationAlpha is on a 0–255 scale, so the default 30 becomes 30 / 255 ≈ 0.12.
            Renderer.material.DOColor(new Color(1, 1, 1, DestinationAlpha / 255), "_TintColor", Duration).SetLoops(-1, LoopType.Yoyo).SetEase(Ease);
        }
    }
}
