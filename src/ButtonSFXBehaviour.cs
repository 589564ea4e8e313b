/*
 * Toggles sound effects from a button. At Start the stored MuteSFX flag, where 1 means muted, sets
 * the label and the AudioManager state. Each touch exit flips the flag, the label and the mute
 * state together.
 */
using UnityEngine;

public class ButtonSFXBehaviour : MonoBehaviour {

    private TextMesh textButton;

    void Start()
    {
        this.textButton = this.GetComponentInChildren<TextMesh>();
        if (PlayerPrefsSecure.GetInt("MuteSFX") == 1)
        {
            this.textButton.text = "SFX Off";
            AudioManager.MuteSFX();
        }
        else
        {
            this.textButton.text = "SFX On";
            AudioManager.UnmuteSFX();
        }
    }

    void OnTouchExit()
    {
        // Any stored value other than 1 counts as effects on.
        if (PlayerPrefsSecure.GetInt("MuteSFX") == 1)
        {
            PlayerPrefsSecure.SetInt("MuteSFX", 0);
            this.textButton.text = "SFX On";
            AudioManager.UnmuteSFX();
        }
        else
        {
            PlayerPrefsSecure.SetInt("MuteSFX", 1);
            this.textButton.text = "SFX Off";
            AudioManager.MuteSFX();
        }
    }
}
