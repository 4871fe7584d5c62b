/*
 * Colours a row of star buttons to show a rating, tinting the first stars with NormalColor and the
 * rest white.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class StarsRate : MonoBehaviour
{
    public Button[] Stars;
    public int Rating = 1;
    public Color NormalColor;    

    private void Start()
    {
        // Only the first star is tinted at start, matching the default rating of 1.
        setNormalColor(Stars[0], NormalColor);        
    }

    public void SetRating(int i_Rating)
    {
        // Example: rating 7 with five stars clamps to 5; rating 3 tints indices 0 to 2.
        this.Rating = Mathf.Clamp(i_Rating, 0, Stars.Length);

        for (int i = 0; i < Stars.Length; i++)
        {
            if (i < Rating)
                setNormalColor(Stars[i], NormalColor);
            else
                setNormalColor(Stars[i], Color.white);
        }        
    }

    private void setNormalColor(Button i_Button, Color i_NormalColor)
    {
        // ColorBlock is a struct, so it is copied, changed and assigned back for the button to
        // pick up.
        ColorBlock colorBlock = i_Button.colors;
        colorBlock.normalColor = i_NormalColor;
        i_Button.colors = colorBlock;
    }
}
