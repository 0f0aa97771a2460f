/*
 * Drives the bus-door ambience. While the door is open, Update eases the crowd AudioSource toward
 * doorOpenHumanSoundVolume and, if enabled, eases the MasterAudio playlist volume down to a
 * fraction of its level at opening. When the door closes, both ease back. OpenBusDoor records the
 * playlist volume and rearms the one-shot get-on and get-off sounds, and CloseBusDoor restores the
 * recorded volume at once. Instance points to whichever component ran Awake last.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic;
using DarkTonic.MasterAudio;
using DG.Tweening;

public class SoundsStmosphere : MonoBehaviour {
    public static SoundsStmosphere Instance = null;

    public float doorOpenHumanSoundVolume = 0f;
    public bool isDoorOpen = false;
    public float soundVolumeLerpSpeed;

    public AudioSource humanSounds = null;

    public Vector2 randomGetOnSoundInterval = Vector2.zero;
    public float getOnDistanceOffset = 1f;
    

    public bool hasPlayGetOnSound = false;
    public bool hasPlayGetOffSound = false;

    public float getOffDistanceOffset = 0.5f;

    public int getOnCount = 2;
    public List<AudioSource> getOnBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOnBusSounds = new List<AudioSource>();

    public int getOffCount = 2;
    public List<AudioSource> getOffBusSounds = new List<AudioSource>();
    public List<AudioSource> useGetOffBusSounds = new List<AudioSource>();

    public float fadeOutMusicOldVolume = 1;

    public float fadeOutMusicCurrentVolume = 1;

    public float fadeOutMusicVolumeRatio = .25f;

    public float fadeOutMusicTime = 1f;

    public bool fadeOutMusicWhenDoorOpen = true;
  
    void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (isDoorOpen) {
            // Unscaled time keeps the fade running while Time.timeScale is 0. The factor is the
            // share of the remaining gap closed each frame: speed 2 at 0.02 s closes 4%.
            // Mathf.Lerp clamps the factor to 1.
            humanSounds.volume = Mathf.Lerp(humanSounds.volume, doorOpenHumanSoundVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
        } else {
            humanSounds.volume = Mathf.Lerp(humanSounds.volume, 0, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
        }
        if (fadeOutMusicWhenDoorOpen) {
            if (isDoorOpen) {
                // The target is the recorded volume times the ratio, for example 0.8 × 0.25 = 0.2.
                fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume * fadeOutMusicVolumeRatio, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
            } else {
                fadeOutMusicCurrentVolume = Mathf.Lerp(fadeOutMusicCurrentVolume, fadeOutMusicOldVolume, soundVolumeLerpSpeed * Time.unscaledDeltaTime);
            }
            // This is written every frame while the flag is on, so other writes to the playlist
            // volume are overwritten. Use SetMusicVolue to change the recorded level instead.
            MasterAudio.PlaylistMasterVolume = fadeOutMusicCurrentVolume;
        }

    }


    public void PlayRandomGetOnSounds()
    {
        if(hasPlayGetOnSound)
        {
            return;
        }
        

        // The flag blocks further calls until OpenBusDoor clears it. Each call plays two clips:
        // one now and one after a delay drawn from randomGetOnSoundInterval, x to y seconds.
        hasPlayGetOnSound = true;
        Debug.Log("PlayRandomGetOnSounds" + Time.time);
        PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);

        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), () => {
            PlayRandomSoundInList(ref getOnBusSounds, ref useGetOnBusSounds);
        });
       
    }

    public void PlayRandomSoundInList(ref List<AudioSource> freeList,ref List<AudioSource> usedList)
    {
        // Once every clip has been used, the used pool is poured back into the free pool, so no
        // clip repeats until all have played. With three clips, plays 1–3 all differ and play 4
        // may be any of them.
        if(freeList.Count < 1)
        {
            freeList.AddRange(usedList);
            usedList.Clear();
        }
        if (freeList.Count > 0)
        {
            // The int Random.Range excludes its upper bound, and the modulo maps the 0 to 100n−1
            // draw onto an index from 0 to n−1.
            var audiosource = freeList[Random.Range(0, freeList.Count * 100) % freeList.Count];
            freeList.Remove(audiosource);
            usedList.Add(audiosource);
            audiosource.Play();
        }
    }

    public void PlayRandomGetOffSounds()
    {
       
        if (hasPlayGetOffSound)
        {
            return;
        }
        Debug.Log("PlayRandomGetOffSounds" + Time.time);
        hasPlayGetOffSound = true;

        PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);

        // The get-off delay is also drawn from randomGetOnSoundInterval.
        DOVirtual.DelayedCall(Random.Range(randomGetOnSoundInterval.x, randomGetOnSoundInterval.y), () => {
            PlayRandomSoundInList(ref getOffBusSounds, ref useGetOffBusSounds);
        });
        
        
    }
   
    public void OpenBusDoor() {

        hasPlayGetOnSound = false;
        hasPlayGetOffSound = false;
        isDoorOpen = true;
        // This is captured before the fade starts so that Update and CloseBusDoor can return to
        // it.
        fadeOutMusicOldVolume = MasterAudio.PlaylistMasterVolume;
        fadeOutMusicCurrentVolume = fadeOutMusicOldVolume;
       
    }


    public void CloseBusDoor() {
        isDoorOpen = false;
        MasterAudio.PlaylistMasterVolume = fadeOutMusicOldVolume;
        fadeOutMusicCurrentVolume = fadeOutMusicOldVolume;
    }

    public void SetMusicVolue(float volume) {
        fadeOutMusicOldVolume = volume;
        fadeOutMusicCurrentVolume = volume;
    }
}
