/// <summary>Sorting orders of meshes drawn over the battle.</summary>
public enum MeshRenderLayerConst
{
    EVOLVE_OVERLAY = 100,
}
