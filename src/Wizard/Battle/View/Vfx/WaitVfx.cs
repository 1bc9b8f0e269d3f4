/*
 * Each Update takes the frame's delta time off the seconds left and sets IsEnd when they reach
 * zero.
 */
using UnityEngine;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>Lasts the given seconds of game time.</summary>
    public class WaitVfx : VfxBase
    {
        private float _restTime;

        private WaitVfx(float seconds)
        {
            _restTime = seconds;
        }

        public static WaitVfx Create(float seconds)
        {
            return new WaitVfx(seconds);
        }

        public override void Play()
        {
            // A wait of zero or fewer seconds is over as soon as it plays, before any Update.
            IsEnd = _restTime <= 0f;
        }

        public override void Update()
        {
            _restTime -= Time.deltaTime;
            IsEnd = _restTime <= 0f;
        }
    }
}
