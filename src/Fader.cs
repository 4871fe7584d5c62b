/*
 * Fades a Text in and then out, then deactivates its object, and the sequence starts again each
 * time the object is enabled. Any scene load while the object is enabled resets the text to
 * transparent and deactivates the object. Deactivating also unsubscribes from sceneLoaded through
 * OnDisable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    public Text Text;

    public float Duration = 1.0f;

    public Ease EaseMode = Ease.InQuad;

    private void OnEnable()
    {
        SceneManager.sceneLoaded += SceneManager_SceneLoaded;

        if ( Text != null )
        {
            Text.SetAlpha( 0.0f );
            // When the fade-in completes, OnComplete starts the fade-out, and the fade-out's
            // completion hides the object.
            Text.DOFade( 1.0f, Duration ).SetEase( EaseMode ).OnComplete( OnComplete );
        }
    }

    private void OnDisable()
    {
        SceneManager.sceneLoaded -= SceneManager_SceneLoaded;
    }

    private void SceneManager_SceneLoaded( Scene i_Scene, LoadSceneMode i_LoadSceneMoad )
    {
        init();
    }

    private void init()
    {
        if ( Text != null )
        {
            Text.SetAlpha( 0.0f );
        }

        gameObject.SetActive( false );
    }

    private void OnComplete()
    {
        if ( Text != null )
        {
            Text.DOFade( 0.0f, Duration ).SetEase( EaseMode ).OnComplete( OnFinish );
        }
    }

    private void OnFinish()
    {
        gameObject.SetActive( false );
    }
}
