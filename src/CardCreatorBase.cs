using UnityEngine;

/// <summary>Builds card objects from their views.</summary>
public abstract class CardCreatorBase
{
    /// <summary>The centre mesh draws the class material; the outer frame the skin's frame material, or the class one without.</summary>
    public static void SetupClassMaterialToCenterCharacterMesh(MeshRenderer center, MeshRenderer outside, Material classMaterial, Material frameMaterial)
    {
        center.sharedMaterial = classMaterial;
        outside.sharedMaterial = frameMaterial != null ? frameMaterial : classMaterial;
    }
}
