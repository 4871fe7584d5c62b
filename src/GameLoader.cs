/*
 * Loads the main game scene asynchronously and shows load progress on a slider until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameLoader : MonoBehaviour
{
    public Slider Slider;

    public float Duration = 2.0f;

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // Start runs as a coroutine, and yielding null waits one frame between progress reads, so
        // the slider updates while loading continues.
        AsyncOperation async = SceneManager.LoadSceneAsync(Constants.k_MainScene);
        while (!async.isDone)
        {
            Debug.LogError("Loading... " + async.progress);
            Slider.value = async.progress;
            yield return null;
        }

        Debug.LogError("Loading complete");
    }

}
