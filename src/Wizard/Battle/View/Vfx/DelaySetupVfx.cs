/*
 * Puts off building a vfx until it is played, so its steps can depend on state that earlier vfx
 * set.
 */
using System;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>Makes its vfx only when played, then plays it.</summary>
    public class DelaySetupVfx : VfxBase
    {
        private readonly Func<VfxBase> _setup;
        private VfxBase _vfx;

        public DelaySetupVfx(Func<VfxBase> setup)
        {
            _setup = setup;
        }

        public override void Play()
        {
            // Calls setup on every Play, so playing again builds a fresh vfx.
            _vfx = _setup();
            _vfx.Play();
            // Copies the inner vfx's end state, so an inner vfx that ends at once ends this one
            // too.
            IsEnd = _vfx.IsEnd;
        }

        public override void Update()
        {
            _vfx.Update();
            IsEnd = _vfx.IsEnd;
        }
    }
}
