/// <summary>
/// A class character (leader) from the master: its class root view and class colour; its motions and faces.
/// </summary>
public class ClassCharaPrm
{
    public enum MotionType
    {
        idle,
        attack,
        damage,
        extra,
        first_attack,
        first_magic,
        first_damage,
    }

    public enum FaceType
    {
        skin_01,
        skin_02,
    }

    /// <summary>The class root view's name under the class mesh folder.</summary>
    public string path;

    public int ClassColorId;
}
