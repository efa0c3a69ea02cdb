// A small working replacement for the Android audio plug-in com.telrato.unity.android.RORAudioPlugin,
// which AudioPlugin reaches through AndroidJavaObject. The picker is the host's, and there is no
// sound device: playback is a state and a position, each logged.
using NAudio.Wave;
using UnityEngine;

namespace com.telrato.unity.android
{
    public class RORAudioPlugin
    {
        /// <summary>
        /// The track that the user chooses in the device's picker, set by the host for one pick;
        /// none counts as a cancelled pick.
        /// </summary>
        public static string NextPick;

        string track;
        int durationMs, positionMs;

        /// <summary>
        /// Sends the picked path to CallFromJS of the scripts on the active object of that name.
        /// </summary>
        public void pickAudio(string gameObjectName)
        {
            track = NextPick;
            NextPick = null;
            if (track == null)
            {
                Debug.Log("RORAudioPlugin: pick cancelled");
                return;
            }
            Log("picked");
            GameObject.Find(gameObjectName)?.SendMessage("CallFromJS", track);
        }

        /// <summary>
        /// Opens the picked WAV track and reads its length; with nothing picked it stays 0.
        /// </summary>
        public void prepare()
        {
            if (track == null) return;
            using (WaveFileReader reader = new WaveFileReader(track))
            {
                durationMs = (int)reader.TotalTime.TotalMilliseconds;
            }
            Log("prepared");
        }

        public int getDuration()
        {
            return durationMs;
        }

        public void start()
        {
            Log("started");
        }

        public void pause()
        {
            Log("paused");
        }

        public void stop()
        {
            positionMs = 0;
            Log("stopped");
        }

        public void seekTo(int msec)
        {
            positionMs = msec;
            Log("sought");
        }

        public void release()
        {
            Log("released");
        }

        void Log(string state)
        {
            Debug.Log("RORAudioPlugin: " + state + " at " + positionMs + " of " + durationMs + " ms: " + track);
        }
    }
}
