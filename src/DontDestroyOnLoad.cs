/*
 * Keeps the first object carrying this component across scene loads and destroys every later one.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance in every scene.
    /// </summary>
    private static bool s_Created = false;

    private void Awake()
    {
        gameObject.SetActive( false );

        if ( s_Created == false )
        {
            DontDestroyOnLoad( this );
            s_Created = true;

            gameObject.SetActive( true );
        }
        else
        {
            Destroy( gameObject );
        }
    }
}
