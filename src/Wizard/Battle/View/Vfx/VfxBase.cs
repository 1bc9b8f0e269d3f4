namespace Wizard.Battle.View.Vfx
{
    /// <summary>
    /// One step of what the battle shows: Play starts it, Update runs each frame until IsEnd.
    /// </summary>
    public abstract class VfxBase
    {
        public bool IsEnd { get; protected set; }

        public abstract void Play();

        public virtual void Update()
        {
        }
    }
}
