/*
 * Plays a list of vfx one at a time. PlayNext starts the next vfx and moves straight past any that
 * end on Play. Update advances only the current vfx until it ends. _index is the position shared
 * by these steps.
 */
using System.Collections.Generic;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>Plays its vfx one after another; ends with the last.</summary>
    public class SequentialVfxPlayer : VfxBase
    {
        private readonly List<VfxBase> _vfxList = new List<VfxBase>();
        private int _index;

        public static SequentialVfxPlayer Create(params VfxBase[] vfxList)
        {
            var player = new SequentialVfxPlayer();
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

        public override void Play()
        {
            // Reset so that playing again starts over from the first vfx.
            _index = -1;
            PlayNext();
        }

        public override void Update()
        {
            _vfxList[_index].Update();
            if (_vfxList[_index].IsEnd)
            {
                PlayNext();
            }
        }

        private void PlayNext()
        {
            // Keeps starting vfx in the same call while they end at once. For example, with
            // [instant, X, instant], Play runs the first and starts X; when X ends, Update runs
            // the third and the player ends.
            while (++_index < _vfxList.Count)
            {
                _vfxList[_index].Play();
                if (!_vfxList[_index].IsEnd)
                {
                    return;
                }
            }
            // Reached once every vfx has ended; an empty list ends on Play.
            IsEnd = true;
        }
    }
}
