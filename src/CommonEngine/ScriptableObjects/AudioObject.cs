/*
 * ScriptableObject describing one sound: a clip plus default volume, default pitch and a pitch
 * range for random variation. Play sets up the given AudioSource from these values and starts it.
 */
using UnityEngine;

namespace CommonEngine.ScriptableObjects
{
    public class AudioObject : ScriptableObject
    {
        [SerializeField]
        private AudioClip clip;

        [SerializeField]
        private float minPitch;

        [SerializeField]
        private float maxPitch;

        [SerializeField]
        private float defaultVolume = 1;

        [SerializeField]
        private float defaultPitch = 1;

        public void Play(AudioSource source, bool randomPitch = false, float startTime = 0)
        {
            source.volume = defaultVolume;

            if (randomPitch)
            {
                // With equal bounds, no random pitch is applied and the source keeps whatever
                // pitch it already had.
                if (minPitch == maxPitch)
                {
                    Debug.LogWarning("AudioObject: You are trying to play audio with random pitch, when minPitch and maxPith are equal!");
                }
                else
                {
                    source.pitch = UnityEngine.Random.Range(minPitch, maxPitch);
                }
            }
            else
            {
                source.pitch = defaultPitch;
            }

            source.clip = clip;
            // startTime is a fraction of the clip's length, so 0.5 on a 4-second clip starts
            // playback at 2 seconds.
            source.time = clip.length * startTime;
            source.Play();
        }

        public AudioClip Clip
        {
            get
            {
                return clip;
            }
        }

        public float ClipLength
        {
            get
            {
                return clip.length;
            }
        }
    }
}
