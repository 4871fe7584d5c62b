/*
 * Any collider entering this trigger ends the game through the GameManager singleton.
 */
using UnityEngine;

public class GameOverCollider : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        Singleton<GameManager>.Instance.GameOver();
     }
   
}
