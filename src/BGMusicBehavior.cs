/// <summary>
/// Starts the assigned music clip through AudioManager.PlayBGS at startup.
/// </summary>
public class BGMusicBehavior : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioClip music;

    private void Start()
    {
        AudioManager.PlayBGS(music);
    }
}
