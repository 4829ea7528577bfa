using DltFramework;
using UnityEngine;

/// <summary>
/// Plays the button sounds: the press clip when a button goes down, the unpress clip when it comes up.
/// </summary>
public class ButtonAudioSceneComponent : SceneComponent
{
    public AudioSource audioSource;
    public AudioClip pressClip;
    public AudioClip unpressClip;

    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }

    [AddListenerEvent]
    void PlayButtonPressAudio()
    {
        audioSource.PlayOneShot(pressClip);
    }

    [AddListenerEvent]
    void PlayButtonUnpressAudio()
    {
        audioSource.PlayOneShot(unpressClip);
    }
}
