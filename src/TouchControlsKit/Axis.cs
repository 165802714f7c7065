/*
 * Holds one touch-control axis value: SetValue rounds it to DIGITS + 1 = 3 decimal places when
 * enabled and stores zero when disabled.
 */
using System;

namespace TouchControlsKit
{
    [Serializable]
    public sealed class Axis
    {
        internal const int DIGITS = 2;
        public bool inverse;
        public bool enabled = true;

        internal float value { get; private set; }

        internal void SetValue(float value)
        {
            if (enabled) this.value = (float)Math.Round(value, DIGITS + 1);
            else this.value = 0f;
        }
    }
}
