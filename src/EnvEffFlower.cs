using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タイトルの花びら演出。指定数の花びらを画面上から降らせ、下に抜けたものは上に戻す。
/// </summary>
public class EnvEffFlower : MonoBehaviour
{
    public GameObject flowerPrefab;

    //落下速度（1秒あたり）
    public float fallSpeed = 120f;
    //横揺れの幅
    public float swingWidth = 40f;

    private List<GameObject> flowerList = new List<GameObject>();
    private List<float> phaseList = new List<float>();
    private List<float> baseXList = new List<float>();

    public void Setup(int count)
    {
        foreach (GameObject flower in flowerList)
        {
            Destroy(flower);
        }
        flowerList.Clear();
        phaseList.Clear();
        baseXList.Clear();

        float width = CoordinateDef.ValidWidth;
        float height = CoordinateDef.ValidHeight;
        for (int i = 0; i < count; i++)
        {
            GameObject flower = Instantiate(flowerPrefab, transform);
            float x = Random.Range(-width / 2, width / 2);
            flower.transform.localPosition = new Vector3(x, Random.Range(-height / 2, height / 2), 0);
            flowerList.Add(flower);
            baseXList.Add(x);
            phaseList.Add(Random.Range(0f, 2f * Mathf.PI));
        }
    }

    void Update()
    {
        float height = CoordinateDef.ValidHeight;
        for (int i = 0; i < flowerList.Count; i++)
        {
            Vector3 pos = flowerList[i].transform.localPosition;
            phaseList[i] += Time.deltaTime;
            pos.y -= fallSpeed * Time.deltaTime;
            //画面下に抜けたら上に戻す
            if (pos.y < -height / 2)
            {
                pos.y += height;
            }
            pos.x = baseXList[i] + swingWidth * Mathf.Sin(phaseList[i]);
            flowerList[i].transform.localPosition = pos;
        }
    }
}
