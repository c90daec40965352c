/*
 * Drives a cutout mask for UI fades: setting Range stores the value, passes it to the material's
 * _Range property and blits the texture through that material into the render texture. It then
 * switches the Mask off and on so the mask shape is rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage), typeof(Mask))]
public class FadeUI : MonoBehaviour, IFade
{
    [SerializeField, Range(0f, 1f)]
    float cutoutRange = default;
    [SerializeField]
    Material mat = null;
    [SerializeField]
    RenderTexture rt = null;
    [SerializeField]
    Texture texture = null;

    /// <summary>カットアウトのプロパティ</summary>
    public float Range
    {
        get { return cutoutRange; }
        set
        {
            cutoutRange = value;
            UpdateMaskCutout(cutoutRange);
        }
    }

    /// <summary>_Rangeにレンジをセットする</summary>
    /// <param name="range">レンジ</param>
    void UpdateMaskCutout(float range) {
        mat.SetFloat("_Range", range);
        Graphics.Blit(texture, rt, mat);

        // Maskを一旦無効にして、再び有効にすることでマスク形状を更新する
        var mask = GetComponent<Mask>();
        mask.enabled = false;
        mask.enabled = true;
    }
}
