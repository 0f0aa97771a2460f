// Stand-in for Master Audio's MasterAudio: remembers the sounds played and the playlist state; nothing is heard.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static readonly List<string> SoundsPlayed = new List<string>();
        public static string CurrentPlaylist;
        public static string CurrentClip;
        static float? playlistMasterVolume;

        static MasterAudio()
        {
            UnityEngine.EngineHost.Resetting += () =>
            {
                SoundsPlayed.Clear();
                CurrentPlaylist = CurrentClip = null;
                playlistMasterVolume = null;
            };
        }

        // Starts at the persisted music volume.
        public static float PlaylistMasterVolume
        {
            get { return playlistMasterVolume ?? PersistentAudioSettings.MusicVolume; }
            set { playlistMasterVolume = value; }
        }

        public static void PlaySound(string sType)
        {
            SoundsPlayed.Add(sType);
        }

        // Sounds are only recorded as played; there is nothing to stop.
        public static void StopAllOfSound(string sType)
        {
        }

        public static void StartPlaylist(string playlistControllerName, string playlistName)
        {
            CurrentPlaylist = playlistName;
            CurrentClip = null;
        }

        public static void TriggerPlaylistClip(string playlistControllerName, string clipName)
        {
            CurrentClip = clipName;
        }

        public static void StopPlaylist(string playlistControllerName)
        {
            CurrentPlaylist = CurrentClip = null;
        }

        public static void StopAllPlaylists()
        {
            CurrentPlaylist = CurrentClip = null;
        }
    }
}
