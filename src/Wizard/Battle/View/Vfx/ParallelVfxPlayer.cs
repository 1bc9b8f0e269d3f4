/*
 * Plays a group of vfx together: all start in one Play call, and each Update advances only the
 * ones not yet ended. The group ends when every member has ended.
 */
using System.Collections.Generic;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>Plays its vfx all at once; ends when all of them have.</summary>
    public class ParallelVfxPlayer : VfxBase
    {
        private readonly List<VfxBase> _vfxList = new List<VfxBase>();

        public static ParallelVfxPlayer Create(params VfxBase[] vfxList)
        {
            var player = new ParallelVfxPlayer();
            foreach (VfxBase vfx in vfxList)
            {
                player.Register(vfx);
            }
            return player;
        }

        public void Register(VfxBase vfx)
        {
            _vfxList.Add(vfx);
        }

        /// <summary>
        /// Starts every member in list order within the same call.
        /// </summary>
        public override void Play()
        {
            _vfxList.ForEach(vfx => vfx.Play());
            // True at once when all members end on Play, or when the list is empty.
            IsEnd = _vfxList.TrueForAll(vfx => vfx.IsEnd);
        }

        public override void Update()
        {
            // Members that have already ended are not updated again.
            _vfxList.FindAll(vfx => !vfx.IsEnd).ForEach(vfx => vfx.Update());
            IsEnd = _vfxList.TrueForAll(vfx => vfx.IsEnd);
        }
    }
}
