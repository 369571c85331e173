/*
 * ScriptableObject that wraps one Color so it can be shared as an asset; it converts implicitly to
 * Color and exposes its channels read-only.
 */
using UnityEngine;

namespace CommonEngine.ScriptableObjects
{
    public class ColorPreset : ScriptableObject
    {
        public Color color;

        /// <summary>
        /// Lets a preset be used wherever a Color is expected, such as assigning it to a UI
        /// graphic's color.
        /// </summary>
        public static implicit operator Color(ColorPreset preset)
        {
            return preset.color;
        }

        public float r
        {
            get
            {
                return color.r;
            }
        }

        public float g
        {
            get
            {
                return color.g;
            }
        }

        public float b
        {
            get
            {
                return color.b;
            }
        }

        public float a
        {
            get
            {
                return color.a;
            }
        }
    }
}
