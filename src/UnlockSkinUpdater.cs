/*
 * Binds an unlock prompt to one Skin: while enabled it refreshes the video count and skin image on
 * the skin's GUI updates and routes both its button and the message box's Yes button to selecting
 * the skin. Disabling removes these hooks and calls RestorYesClickedEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockSkinUpdater : MonoBehaviour
{
    public GameObject VideoContainer;
    public Text VideosLeftText;
    public Image SkinImage;
    public Button Button;
    public MessageBox MessageBox;
    public Skin Skin;

    void Awake()
    {
        if (MessageBox == null)
            MessageBox = GetComponent<MessageBox>();
    }

    void OnEnable()
    {
        if (Skin != null)
        {
            Skin.OnGUIUpdate += updateGUI;

            if (Button != null)
                Button.onClick.AddListener(skinSelect);

            if (MessageBox != null)
            {              
                // Existing Yes listeners are cleared so a click runs only skinSelect while this
                // prompt is active.
                MessageBox.Yes.onClick.RemoveAllListeners();

                MessageBox.Yes.onClick.AddListener(skinSelect);                
            }

            updateGUI();
        }
    }

    void OnDisable()
    {
        if (Skin != null)
        {
            Skin.OnGUIUpdate -= updateGUI;

            if (Button != null)
                Button.onClick.RemoveListener(skinSelect);

            MessageBox.RestorYesClickedEvent();
        }
    }

    private void skinSelect()
    {
        GameManager.Instance.LogEvent("Impression", "UnlockSkin-Yes", Skin.SkinData.SkinType, Skin.SkinData.Videos);

        // With no videos left, RestorYesClickedEvent is called and the Yes click invoked before
        // selecting the skin.
        if (Skin.SkinData.Videos == 0)
        {           
            MessageBox.RestorYesClickedEvent();

            MessageBox.Yes.onClick.InvokeSafe();
        }

        Skin.Select();
    }

    private void updateGUI()
    {
        bool hasVideo = Skin.SkinData.Videos > 0;
        // The video counter shows only for a locked skin that still needs videos; otherwise the
        // prompt becomes a plain selection.
        bool shouldShowVideo = hasVideo && Skin.SkinData.IsLocked;

        VideosLeftText.text = Skin.SkinData.Videos.ToString();
        SkinImage.sprite = Skin.Image.sprite;        
        VideoContainer.SetActive(shouldShowVideo);
        
        if (!shouldShowVideo)
            MessageBox.Text.text = "Select Skin";
    }
}
