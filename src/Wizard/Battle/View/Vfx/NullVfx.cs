/*
 * A vfx that only marks itself ended when played, shared through one static instance.
 */
namespace Wizard.Battle.View.Vfx
{
    /// <summary>Does nothing and ends at once.</summary>
    public class NullVfx : VfxBase
    {
        /// <summary>
        /// One instance serves every caller; Play only sets IsEnd to true.
        /// </summary>
        private static readonly NullVfx s_instance = new NullVfx();

        public static NullVfx GetInstance()
        {
            return s_instance;
        }

        public override void Play()
        {
            IsEnd = true;
        }
    }
}
