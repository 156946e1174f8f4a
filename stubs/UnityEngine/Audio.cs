// Stand-ins for Unity's audio: sources keep their state and count a clip as playing for its length; nothing sounds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip = new AudioClip { name = "blank" };
        public float volume = 1f;
        public bool loop;
        private bool playing;
        private bool paused;
        private float playTime;

        /// <summary>
        /// Not Unity: how many times Play was called, for the start and the tests.
        /// </summary>
        public int playCount;

        public bool isPlaying
        {
            get { return playing && !paused && (loop || (clip != null && Time.unscaledTime - playTime < clip.length)); }
        }

        public void Play()
        {
            playing = true;
            paused = false;
            playTime = Time.unscaledTime;
            playCount++;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
