/*
 * The contract by which the battle controls a leader. Plain calls change the character at once.
 * Members that return VfxBase hand back steps for the caller to play, for loading, voice, messages
 * and the waiting, recovery and status flags. IsWaiting and IsRecovery are read-back counterparts
 * to SetWaiting and SetRecovery.
 */
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>A side's leader as the battle drives it: loading, motions, faces, voices and messages.</summary>
    public interface IClassCharacter
    {
        UnityEngine.GameObject GameObject { get; }
        /// <summary>
        /// Returns a step rather than loading, so the load happens when the caller plays it.
        /// </summary>
        VfxBase CreateLoadResouceVfx();
        bool IsWaiting { get; }
        bool IsRecovery { get; }
        void PlayMotion(ClassCharaPrm.MotionType motionType);
        void ChangeFace(ClassCharaPrm.FaceType faceType);
        void SetAnimationEnable(bool enable);
        bool IsAnimationEnable();
        /// <summary>
        /// Returns a step that loads a voice; PlayVoice takes the same voiceId.
        /// </summary>
        VfxBase CreateLoadVoiceResource(string voiceId);
        /// <summary>
        /// forcePlay defaults to false when callers leave it out.
        /// </summary>
        VfxBase PlayVoice(string voiceId, bool forcePlay = false);
        VfxBase PlaySkinEvolveSe(string skineId);
        VfxBase ShowVoiceMessage(string text);
        VfxBase HideVoiceMessage();
        VfxBase SetWaiting(bool flag);
        VfxBase SetRecovery(bool flag);
        VfxBase ResetStatusInfo();
        VfxBase UpdateEnviromentMessage();
        ClassCharaPrm.MotionType GetMotion();
    }
}
