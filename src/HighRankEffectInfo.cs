/// <summary>
/// One effect of a high-rank skin's evolve motions (master HighRankEffect): its Effect2D view, its
/// delay in 30-per-second frames, its layer and the bone it follows (none if empty).
/// </summary>
public class HighRankEffectInfo
{
    public string Prefab = "";
    public int Delay;
    public int Layer;
    public string TargetBoneName = "";
}
