/*
 * Applies the font and line spacing for the current language to a UI Text each time the component
 * is enabled, reading the index from LocalizedAssetMgr. Awake falls back to the Text on the same
 * object when none is assigned, and OnEnable does nothing if there is still no Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedFontSetting : MonoBehaviour
{
    [SerializeField]
    private Text text;
    [SerializeField]
    private Font font_jp;
    [SerializeField]
    private Font font_us;
    [SerializeField]
    private Font font_cn;
    [SerializeField]
    private Font font_tw;
    [SerializeField]
    private float lineSpacing_jp = 0.5f;
    [SerializeField]
    private float lineSpacing_us = 0.5f;
    [SerializeField]
    private float lineSpacing_cn = 1.1f;
    [SerializeField]
    private float lineSpacing_tw = 1.1f;

    private void Awake()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
    }

    private void OnEnable()
    {
        if (text == null) { return; }

        int language = LocalizedAssetMgr.Instance.GetLanguageIndexNow();
        // An index outside 0 to 3 matches no case and leaves the font and spacing unchanged; a
        // language change takes effect only the next time this object is enabled.
        switch (language)
        {
            case (int)LocalizedAssetMgr.eLanguage.ja_jp:
                text.font = font_jp;
                text.lineSpacing = lineSpacing_jp;
                break;
            case (int)LocalizedAssetMgr.eLanguage.en_us:
                text.font = font_us;
                text.lineSpacing = lineSpacing_us;
                break;
            case (int)LocalizedAssetMgr.eLanguage.zh_cn:
                text.font = font_cn;
                text.lineSpacing = lineSpacing_cn;
                break;
            case (int)LocalizedAssetMgr.eLanguage.zh_tw:
                text.font = font_tw;
                text.lineSpacing = lineSpacing_tw;
                break;
            default:
                break;
        }
    }
}
