/*
 * Starts every listed ParticlesScroller in random order, each one staggered Delay seconds after
 * the previous one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticlesManager : MonoBehaviour
{
    public List<ParticlesScroller> ParticlesScroller;
    
    [Range(0f, 10f)]
    public float Delay;

    private void Start()
    {
        var delayCounter = 0f;
        // The list is emptied as it goes; with Delay 2 and three scrollers, the delays handed out
        // are 0, 2 and 4.
        while (ParticlesScroller.Count > 0)
        {
            var randomIndex = Random.Range(0, ParticlesScroller.Count);
            var particlesScroller = ParticlesScroller[randomIndex];
            ParticlesScroller.Remove(particlesScroller);
            particlesScroller.Play(delayCounter);
            delayCounter += Delay;
        }
    }
}
