/*
 * Shows a chapter name on a plate sized to the text. Setup writes the name and hides both text and
 * plate, then fitSize reads the text width a frame later and sets the plate to that width plus 120
 * by 140, so a 300-wide name gives a 420 by 140 plate, then shows both in white a frame after
 * that.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChapterPlate : MonoBehaviour
{
    public GameObject text;
    public GameObject plateImage;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // ----大きさを文字に合わせる
    public void Setup(string chapterName)
    {
        text.GetComponent<Text>().text = chapterName;
        text.GetComponent<Text>().color = Color.clear;
        plateImage.GetComponent<Image>().color = Color.clear;

        // Stops any earlier fitSize still waiting, so a late one can't resize or reveal the plate
        // for a previous name.
        StopAllCoroutines();
        StartCoroutine(fitSize());
    }

    IEnumerator fitSize()
    {
        yield return null;
        var txtrect = text.GetComponent<RectTransform>();
        plateImage.GetComponent<RectTransform>().sizeDelta = new Vector2(txtrect.sizeDelta.x + 120f, 140f);
        yield return null;
        text.GetComponent<Text>().color = Color.white;
        plateImage.GetComponent<Image>().color = Color.white;
    }
}
