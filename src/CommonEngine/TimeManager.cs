/*
 * Singleton that wraps UnityEngine.Time, exposing game time and time since level load read-only
 * and the time scale as settable.
 */
using CommonEngine.Utils;
using UnityEngine;

namespace CommonEngine
{
	public class TimeManager : MonoBehaviourSingleton<TimeManager>
	{
        public float Time
        {
            get
            {
                return UnityEngine.Time.time;
            }
        }

        public float TimeSinceLevelLoad
        {
            get
            {
                return UnityEngine.Time.timeSinceLevelLoad;
            }
        }
        public float TimeScale
        {
            set
            {
                // A value of 0 pauses time-scaled updates and 1 is normal speed.
                UnityEngine.Time.timeScale = value;
            }
            get
            {
                return UnityEngine.Time.timeScale;
            }
        }
    }
}
