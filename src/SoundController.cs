using UnityEngine;

/// <summary>
/// Background music and button sounds, on the "SoundController" object that the menu keeps across scenes.
/// </summary>
public class SoundController : MonoBehaviour {
    public AudioSource ref_AudioSource;
    public AudioClip gamePlayClip, menusClip, buttonsClip;

    public void changeBGClipforGamePlay()
    {
        changeBGClip(gamePlayClip);
    }

    public void changeBGClipforMenus()
    {
        changeBGClip(menusClip);
    }

    void changeBGClip(AudioClip clip)
    {
        ref_AudioSource.clip = clip;
        ref_AudioSource.Play();
    }

    public void playButtonsSound()
    {
        ref_AudioSource.PlayOneShot(buttonsClip);
    }
}
