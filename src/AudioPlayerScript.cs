/*
 * Plays one-shot sound effects chosen by enum value. Each of the serialized clips matches one
 * AudioSFX value. PlaySFX maps that value to its clip through a switch. The clips are played on a
 * single AudioSource, which PauseAudioPlayer and ResumeAudioPlayer also control. Callers name a
 * sound only by the enum and never touch the clips.
 */
using UnityEngine;

public class AudioPlayerScript : MonoBehaviour
{
    /// <summary>
    /// Start overwrites this field with the AudioSource on the same object, so the value set in the
    /// Inspector is not kept at runtime.
    /// </summary>
    [SerializeField]
    private AudioSource AudioPlayer;
    [SerializeField]
    private AudioClip Explosion_SFX;
    [SerializeField]
    private AudioClip Enter_tube_SFX;
    [SerializeField]
    private AudioClip Danger_SFX;
    [SerializeField]
    private AudioClip Get_coin_SFX;
    [SerializeField]
    private AudioClip Game_over_SFX;
    [SerializeField]
    private AudioClip Level_up_SFX;
    [SerializeField]
    private AudioClip Shield_up_SFX;
    [SerializeField]
    private AudioClip Get_color_bubble_SX;
    [SerializeField]
    private AudioClip Lazer_01_SFX;
    [SerializeField]
    private AudioClip Lazer_02_SFX;
    [SerializeField]
    private AudioClip Lazer_03_SFX;
    [SerializeField]
    private AudioClip Lazer_04_SFX;
    [SerializeField]
    private AudioClip Warning_SFX;
    [SerializeField]
    private AudioClip Shield_off_SFX;
    [SerializeField]
    private AudioClip Lazer_gun_pop_SFX;


    /// <summary>
    /// The switch matches cases by name and not by order, so reordering these values changes
    /// nothing. A value that no case handles plays nothing.
    /// </summary>
    public enum AudioSFX
    {
        ExplosionSFX,
        EnterTube,
        Danger,
        GetCoin,
        GameOver,
        LevelUp,
        ShiledUp,
        GetColorBubble,
        Lazer_01,
        Lazer_02,
        Lazer_03,
        Lazer_04,
        ShiledOff,
        Warning,
        LazerGunPop        
    }

    void Start()
    {
        // Start must run before PlaySFX or the pause methods are called, so that AudioPlayer
        // refers to this object's source.
        AudioPlayer = gameObject.GetComponent<AudioSource>();
    }
    public void PlaySFX(AudioSFX name) {
        // PlayOneShot lets effects overlap on the one source instead of cutting each other off.
        switch(name) {
            case AudioSFX.ExplosionSFX:
                AudioPlayer.PlayOneShot(Explosion_SFX);
                break;
            case AudioSFX.EnterTube:
                AudioPlayer.PlayOneShot(Enter_tube_SFX);
                break;
            case AudioSFX.Danger:
                AudioPlayer.PlayOneShot(Danger_SFX);
                break;
            case AudioSFX.GetCoin:
                AudioPlayer.PlayOneShot(Get_coin_SFX);
                break;
            case AudioSFX.GameOver:
                AudioPlayer.PlayOneShot(Game_over_SFX);
                break;
            case AudioSFX.LevelUp:
                AudioPlayer.PlayOneShot(Level_up_SFX);
                break;
            case AudioSFX.ShiledUp:
                AudioPlayer.PlayOneShot(Shield_up_SFX);
                break;
            case AudioSFX.GetColorBubble:
                AudioPlayer.PlayOneShot(Get_color_bubble_SX);
                break;
            case AudioSFX.Lazer_01:
                AudioPlayer.PlayOneShot(Lazer_01_SFX);
                break;
            case AudioSFX.Lazer_02:
                AudioPlayer.PlayOneShot(Lazer_02_SFX);
                break;
            case AudioSFX.Lazer_03:
                AudioPlayer.PlayOneShot(Lazer_03_SFX);
                break;
            case AudioSFX.Lazer_04:
                AudioPlayer.PlayOneShot(Lazer_04_SFX);
                break;
            case AudioSFX.ShiledOff:
                AudioPlayer.PlayOneShot(Shield_off_SFX);
                break;
            case AudioSFX.Warning:
                AudioPlayer.PlayOneShot(Warning_SFX);
                break;
            case AudioSFX.LazerGunPop:
                AudioPlayer.PlayOneShot(Lazer_gun_pop_SFX);
                break;
        }
    }
    /// <summary>
    /// Pause and UnPause act on the shared AudioSource, so they hold and resume its playback as one
    /// unit.
    /// </summary>
    public void PauseAudioPlayer() {
        AudioPlayer.Pause();
    }
    public void ResumeAudioPlayer() {
        AudioPlayer.UnPause();
    }
}
