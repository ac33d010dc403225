/*
 * Declares a Min inspector attribute that stores a lower bound, and a serializable predication
 * preset whose three settings carry Min or Range limits with defaults.
 */
using System;
using UnityEngine;

namespace Smaa {
    /// <summary>
    /// Min attribute
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute {
        public readonly float min;
        public MinAttribute(float min) {
            this.min = min;
        }
    }

    /// <summary>
    /// Predication preset
    /// </summary>
    [Serializable]
    public class PredicationPreset {

        [Min(0.0001f)]
        public float Threshold = 0.01f;

        /// <summary>
        /// Range limits constrain only the inspector slider; code can still assign values outside
        /// them.
        /// </summary>
        [Range(1f, 5f)]
        public float Scale = 2f;

        [Range(0f, 1f)]
        public float Strength = 0.4f;
    }
}
