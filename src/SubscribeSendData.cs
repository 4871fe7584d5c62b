/*
 * Clears the email field on enable. When the object is disabled with a non-empty field, it logs
 * the entered text as a Subscribe event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubscribeSendData : MonoBehaviour
{
    public InputField EmailAddressText;
    public MessageBox MessageBox;
    public void OnEnable()
    {
        EmailAddressText.text = string.Empty;
    }
    public void OnDisable()
    {
        if (EmailAddressText.text != string.Empty)
        {
            Singleton<GameManager>.Instance.LogEvent("Subscribe", EmailAddressText.text , "None", 0);
        }
    }

}
