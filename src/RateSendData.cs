/*
 * Closes the rating box and logs the player's text and star rating alongside the high score. On
 * enable it resets the stars to 1 and clears the text, so each opening starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateSendData : MonoBehaviour
{
    public InputField RatingText;
    public StarsRate StarsRate;
    public MessageBox MessageBox;

    public void SendData()
    {
        Singleton<MessageBoxFactory>.Instance.Close(MessageBox);
        Debug.LogError(string.Format("HighScore: {0}  Rating: {1}  Stars: {2}", Singleton<DataManager>.Instance.GameData.HighScore.ToString(), RatingText.text, StarsRate.Rating));
        var ratingDetails = string.Format("Text: {0}  Rating: {1}", RatingText.text, StarsRate.Rating);
        // The high score goes as the second LogEvent argument, the text and rating as the third,
        // and the star count as the last.
        Singleton<GameManager>.Instance.LogEvent("RateData", Singleton<DataManager>.Instance.GameData.HighScore.ToString(), ratingDetails, StarsRate.Rating);
    }

    public void OnEnable()
    {
        StarsRate.SetRating(1);
        RatingText.text = string.Empty;
    }
}
