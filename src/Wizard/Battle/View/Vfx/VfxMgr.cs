using System.Collections.Generic;

namespace Wizard.Battle.View.Vfx
{
    /// <summary>
    /// Plays the battle's vfx: each starts when registered and is updated each frame until it ends.
    /// </summary>
    public class VfxMgr
    {
        private readonly List<VfxBase> _playingList = new List<VfxBase>();

        public void RegisterImmediateVfx(VfxBase vfx)
        {
            vfx.Play();
            if (!vfx.IsEnd)
            {
                _playingList.Add(vfx);
            }
        }

        public void Update()
        {
            foreach (VfxBase vfx in _playingList.ToArray())
            {
                vfx.Update();
                if (vfx.IsEnd)
                {
                    _playingList.Remove(vfx);
                }
            }
        }
    }
}
