/// <summary>
/// A class character's (leader's) motions and faces.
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
}
