/*
 * Switches a building's detail level: debris shows only at HIGH_DETAIL once the destruction mask
 * is hit, and each listed renderer gets the matching material.
 */
using UnityEngine;

public class BuildingLOD : LODObject {
    public DestructionMask destruction;

    public Material highDetailMaterial;
    public Material lowDetailMaterial;
    public Renderer[] affectedRenderers = new Renderer[0];

    public override void SetLOD(LODMode mode) {
        bool damaged = mode == LODMode.HIGH_DETAIL && destruction.hit;
        destruction.SetDebris(damaged);

        Material targetMaterial = mode == LODMode.HIGH_DETAIL ? highDetailMaterial : lowDetailMaterial;
        foreach (var r in affectedRenderers) {
            // _MaskTex is carried from the replaced material to the new one; if either material
            // lacks it, only an error is logged.
            Material oldMat = r.material;
            r.material = targetMaterial;
            if (!r.material.HasProperty("_MaskTex") || !oldMat.HasProperty("_MaskTex"))
                Debug.LogError("LOD material missing property: _MaskTex", r.gameObject);
            else
                r.material.SetTexture("_MaskTex", oldMat.GetTexture("_MaskTex"));
        }
    }
}
