// Stand-in for Master Audio's PersistentAudioSettings: sound (mixer) and music volumes kept in PlayerPrefs.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class PersistentAudioSettings
    {
        public static float MixerVolume
        {
            get { return PlayerPrefs.GetFloat("MA_MixerVolume", 1); }
            set { PlayerPrefs.SetFloat("MA_MixerVolume", value); }
        }

        // Setting the music volume also sets the playlists' volume.
        public static float MusicVolume
        {
            get { return PlayerPrefs.GetFloat("MA_MusicVolume", 1); }
            set
            {
                PlayerPrefs.SetFloat("MA_MusicVolume", value);
                MasterAudio.PlaylistMasterVolume = value;
            }
        }
    }
}
