/*
 * At Start or from the context menu, this silences the AudioSource when
 * PersistentAudioSettings.MixerVolume is exactly 0. It stops the source, mutes it, turns off
 * looping and sets maxDistance to 0. Any other mixer volume leaves the source unchanged, and a
 * muted source is not unmuted.
 */
using UnityEngine;
using ExtensityMethodLibrary;
using DarkTonic.MasterAudio;

public class SoundVolumeCheck : MonoBehaviour {
    public AudioSource targetAudioSource;

    public void Reset()
    {
        Init();
    }

    [ContextMenu("Init")]
    void Init() {
        targetAudioSource = gameObject.GetComponent<AudioSource>();
    }

    void Start () {
        CheckAudioSoundVolume();
    }
	
	void Update () {
	
    }
    [ContextMenu("CheckAudioSoundVolume")]
    public void CheckAudioSoundVolume()
    {
        if (targetAudioSource == null) {
            // When no source is assigned, it falls back to the AudioSource on the same GameObject.
            // If there is none, nothing happens.
            Init();
        }
        if (targetAudioSource != null)
        {
            if(PersistentAudioSettings.MixerVolume == 0f)
            {
                targetAudioSource.maxDistance = 0;
                targetAudioSource.Stop();
                targetAudioSource.loop = false;
                targetAudioSource.mute = true;
            }
        }
    }
}
