/*
 * Holds the class character for one side of the battle, choosing its concrete type once in the
 * constructor, and forwards frame, clip and spine-cleanup calls to it unchanged.
 */
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Player.ClassCharacter
{
    public class PlayerClassCharacter
    {
        /// <summary>
        /// Set only in the constructor here; the protected setter lets subclasses replace it.
        /// </summary>
        public ClassCharacterBase _class { get; protected set; }

        /// <summary>
        /// isPlayer picks the side, and the data manager's high-rank skin flag for that side picks
        /// the high-rank or ordinary spine version, giving four possible types.
        /// </summary>
        public PlayerClassCharacter(bool isPlayer)
        {
            if (isPlayer)
            {
                if (GameMgr.GetIns().GetDataMgr().IsHighRankSkinPlayer())
                {
                    _class = new PlayerHighRankSpineClassCharacter();
                }
                else
                {
                    _class = new PlayerSpineClassCharacter();
                }
            }
            else
            {
                if (GameMgr.GetIns().GetDataMgr().IsHighRankSkinEnemy())
                {
                    _class = new EnemyHighRankSpineClassCharacter();
                }
                else
                {
                    _class = new EnemySpineClassCharacter();
                }
            }
        }

        public void OutFrame()
        {
            this._class.OutFrame();
        }

        public void IntoFrame()
        {
            this._class.IntoFrame();
        }

        public float GetCurrentClipTime()
        {
            return this._class.GetCurrentClipTime();
        }

        public bool GetCurrentClipIsName(ClassCharaPrm.MotionType motionType)
        {
            return this._class.GetCurrentClipIsName(motionType);
        }

        public void ClearSpineObject()
        {
            this._class.ClearSpineObject();
        }
    }
}
