/*
 * Implements IClassCharacter with no visible character. Every method that returns a VfxBase hands
 * back NullVfx.GetInstance(), and the void methods do nothing. The queries report no GameObject,
 * not waiting, not recovering, animation disabled and the idle motion. Code holding an
 * IClassCharacter can therefore call any member without a character having been loaded.
 */
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Player.ClassCharacter
{
    public class NullClassCharacter : IClassCharacter
    {
        /// <summary>
        /// Always null, so anything reading this must handle the missing object.
        /// </summary>
        public UnityEngine.GameObject GameObject => null;

        public VfxBase CreateLoadResouceVfx()
        {
            // The same shared instance is returned for every vfx request, so nothing is loaded or
            // played.
            return NullVfx.GetInstance();
        }

        public bool IsWaiting => false;

        public bool IsRecovery => false;

        public void PlayMotion(ClassCharaPrm.MotionType motionType)
        {
            
        }

        public void ChangeFace(ClassCharaPrm.FaceType faceType)
        {
            
        }

        public void SetAnimationEnable(bool enable)
        {
            
        }

        public bool IsAnimationEnable()
        {
            return false;
        }

        public VfxBase CreateLoadVoiceResource(string voiceId)
        {
            return NullVfx.GetInstance();
        }

        public VfxBase PlayVoice(string voiceId, bool forcePlay = false)
        {
            return NullVfx.GetInstance();
        }

        public VfxBase PlaySkinEvolveSe(string skineId)
        {
            return NullVfx.GetInstance();
        }

        public VfxBase ShowVoiceMessage(string text)
        {
            return NullVfx.GetInstance();
        }

        public VfxBase HideVoiceMessage()
        {
            return NullVfx.GetInstance();
        }

        public VfxBase SetWaiting(bool flag)
        {
            return NullVfx.GetInstance();
        }

        public VfxBase SetRecovery(bool flag)
        {
            return NullVfx.GetInstance();
        }

        public VfxBase ResetStatusInfo()
        {
            return NullVfx.GetInstance();
        }

        public VfxBase UpdateEnviromentMessage()
        {
            return NullVfx.GetInstance();
        }

        public ClassCharaPrm.MotionType GetMotion()
        {
            // Matches the idle motion that a high-rank character starts with.
            return ClassCharaPrm.MotionType.idle;
        }
    }
}
