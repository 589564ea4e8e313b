/*
 * Toggles background music from a button. At Start the stored MuteMusic flag, where 1 means muted,
 * sets the label and the AudioManager state. Each touch exit flips the flag, the label and the
 * mute state together.
 */
using UnityEngine;

public class ButtonMusicBehaviour : MonoBehaviour {

    private TextMesh textButton;

    void Start()
    {
        this.textButton = this.GetComponentInChildren<TextMesh>();
        if (PlayerPrefsSecure.GetInt("MuteMusic") == 1)
        {
            this.textButton.text = "Music Off";
            AudioManager.MuteBGS();
        }
        else
        {
            this.textButton.text = "Music On";
            AudioManager.UnmuteBGS();
        }
    }

    void OnTouchExit()
    {
        // Any stored value other than 1 counts as music on.
        if (PlayerPrefsSecure.GetInt("MuteMusic") == 1)
        {
            PlayerPrefsSecure.SetInt("MuteMusic", 0);
            this.textButton.text = "Music On";
            AudioManager.UnmuteBGS();
        }
        else
        {
            PlayerPrefsSecure.SetInt("MuteMusic", 1);
            this.textButton.text = "Music Off";
            AudioManager.MuteBGS();
        }
    }
}
