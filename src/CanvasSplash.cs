/*
 * Fades out a splash image and then its whole canvas group, and calls SetActiveRecursivelyF(false)
 * on the group's object when the tween sequence completes. Start takes the CanvasGroup from this
 * object if none is assigned. It starts HideSplash only in a built player or when PlayInEditor is
 * set, and only if a splash image is assigned. ShowSplashScreen builds a longer sequence that
 * scales and fades the image in first.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CanvasSplash : MonoBehaviour
{
    // Variables
    public Image SplashImage;
    public CanvasGroup CanvasGroup;
    public float Duration = 1.5f;
    public bool PlayInEditor;

    // MonoBehaviour Methods
    private void Start()
    {
        if (CanvasGroup == null)
        {
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        if (PlayInEditor || !Application.isEditor)
        {
            if (SplashImage != null)
            {
                CanvasGroup.gameObject.SetActiveRecursivelyF();
                HideSplash();
            }
        }
    }

    public void HideSplash()
    {
        var splashSequence = DOTween.Sequence();
        // With Duration 1.5 the image fades over 1.5 s and then the group over 1.3 s, so
        // splashComplete runs after 2.8 s. SetUpdate(false) keeps the sequence on scaled time, so
        // a timeScale of 0 holds it.
        splashSequence.Append(SplashImage.DOFade(0, Duration))
                      .Append(CanvasGroup.DOFade(0, Duration - 0.2f))
                      .OnComplete(splashComplete)
                      .SetUpdate(false);
    }

    private IEnumerator ShowSplashScreen()
    {
        // The sequence is built only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        var splashSequence = DOTween.Sequence();
        // Join runs the fade-in alongside the scale. With Duration 1.5 the scale takes 1.6 s and
        // the fade 1.8 s, so the first step ends at 1.8 s. A 0.5 s pause, a 1.5 s fade-out and a
        // 1.3 s group fade follow.
        splashSequence.Append(SplashImage.transform.DOScale(1f, Duration + 0.1f))
                      .Join(SplashImage.DOFade(1, Duration + 0.3f))
                      .AppendInterval(0.5f)
                      .Append(SplashImage.DOFade(0, Duration))
                      .Append(CanvasGroup.DOFade(0, Duration - 0.2f))
                      .OnComplete(splashComplete)
                      .SetUpdate(false);
    }

    private void splashComplete()
    {
        CanvasGroup.gameObject.SetActiveRecursivelyF(false);
    }
}
