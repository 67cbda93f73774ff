/*
 * SetHighlight switches this renderer's material colour between highlight and a translucent grey
 * normal tint; the material is fetched once, on first use.
 */
using UnityEngine;

public class CycleButton : MonoBehaviour
{
    private Material _material;
    private Material material
    {
        get
        {
            if (this._material == null)
            {
                // Reading renderer.material gives this object its own copy of the material.
                this._material = base.renderer.material;
            }
            return this._material;
        }
    }

    public int direction = 1;
    public Color normal = new Color(76f / 255f, 76f / 255f, 76f / 255f, 178f / 255f);
    public Color highlight = Color.white;

	public void SetHighlight(bool to)
	{
        material.color = to ? highlight : normal;
	}
}
