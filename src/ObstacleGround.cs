/*
 * Ground and background tiles that name their model by what they render. GetModelName matches the
 * first child MeshFilter's mesh name together with the first child MeshRenderer's first material
 * name. With no MeshFilter it falls back to the first child SpriteRenderer's sprite name.
 * Unmatched combinations give an empty string, and collisions with these tiles cause no response.
 */
using UnityEngine;

public class ObstacleGround : GroundBase
{

    public ObstacleGround() { }

    /// <summary>
    /// Tests run in order and the first matching mesh and material pair wins; two different pairs
    /// both map to BackGround01. Reading sharedMaterials[0] requires at least one material to be
    /// assigned.
    /// </summary>
    protected string GetModelNameUnity()
    {

        MeshFilter meshFilter = this.gameObject.GetComponentInChildren<MeshFilter>();

        // With a MeshFilter present a non-matching mesh returns empty, because the sprite check is
        // only in the else branch.
        if (meshFilter != null)
        {
            MeshRenderer meshRenderer = this.gameObject.GetComponentInChildren<MeshRenderer>();
            if (meshRenderer != null && meshRenderer.sharedMaterials != null)
            {
                if (meshFilter.sharedMesh.name.Equals("beijing01") && meshRenderer.sharedMaterials[0].name.Equals("beijing"))
                {
                    return "BackGround01";
                }
                else if (meshFilter.sharedMesh.name.Equals("beijing") && meshRenderer.sharedMaterials[0].name.Equals("beijing"))
                {
                    return "BackGround";
                }
                else if (meshFilter.sharedMesh.name.Equals("beijing") && meshRenderer.sharedMaterials[0].name.Equals("beijing1"))
                {
                    return "BackGround02";
                }
                else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_007"))
                {
                    return "BackGround05";
                }
                else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_004"))
                {
                    return "BackGroundOrgan";
                }
                else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_003"))
                {
                    return "BackGroundPath";
                }
                else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_015"))
                {
                    return "BackGroundSaw";
                }
                else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_017"))
                {
                    return "BackGroundbrand";
                }
                else if (meshFilter.sharedMesh.name.Equals("Quad") && meshRenderer.sharedMaterials[0].name.Equals("huang_006"))
                {
                    return "BackGroundtube";
                }
                else if (meshFilter.sharedMesh.name.Equals("beijing01") && meshRenderer.sharedMaterials[0].name.Equals("beijing1"))
                {
                    return "BackGround01";
                }
            }
        }
        else
        {
            // Reached only when no MeshFilter exists, and only the sprite names YellowBG and
            // YellowStart are recognised.
            SpriteRenderer spriteRanderer = this.GetComponentInChildren<SpriteRenderer>();
            if (spriteRanderer != null)
            {
                if (spriteRanderer.sprite.name == "YellowBG")
                {
                    return "BackGround03";
                }
                else if(spriteRanderer.sprite.name == "YellowStart")
                {
                    return "BackGround04";
                }
            }
        }
        return string.Empty;
    }

    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    /// <summary>
    /// An empty override, so touching ground triggers nothing from this class.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {


    }

}
