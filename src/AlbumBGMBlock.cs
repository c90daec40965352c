/*
 * Shows one music entry in an album list and plays it when clicked. Setup checks whether the track
 * is unlocked by reading a bitset flag, or treats every track as open when the openSound option is
 * set. A locked track has its title masked and its file name cleared. Setup then turns on one
 * marker chosen from the title, and click plays the stored file on channel 0 only when a file name
 * was kept.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//アルバムのBGMブロック
public class AlbumBGMBlock : MonoBehaviour
{
    public GameObject text;
    public List<GameObject> point;
	public string bgmName;

    //初期化処理
    void Start () {
        
	}

    //セットアップ
    public void Setup (string name,string filename)
    {
    	string evname = "SSF_ALB_"+filename;
    	

    	// The key checked is "SSF_ALB_" followed by the file name as it was passed in, before any
    	// masking.
    	bool isOpen = userDataUtil.checkValue("SSF_FLAG_BEGIN","bitset",evname);

    	if(userDataUtil.optionSaveData.openSound)
    	{
    		isOpen = true;
    	}

        if (!isOpen)
        {
        	name = "？？？？？";
        	// An empty file name is what makes click ignore a locked entry.
        	filename = "";
        	
        }

        text.GetComponent<Text>().text = name;
        // The block takes the text's current size, so the block matches the label's rect.
        this.GetComponent<RectTransform>().sizeDelta = text.GetComponent<RectTransform>().sizeDelta;




		bgmName = filename;
		int pointIndex = 0;

		// Only the point at index pointIndex is turned on; the title picks it, and index 0 is the
		// default.
		if(name.Contains("BLUE Remix"))
		{
			pointIndex = 1;
		}
		else if(name.Contains("RED Original"))
		{
			pointIndex = 2;
		}

		for(int i=0;i<point.Count;i++)
		{
			if(i == pointIndex)
			{
				point[i].SetActive(true);
			}
			else
			{
				point[i].SetActive(false);
			}
		}
    }

    //ボタンが押された時の処理
    public void click() {
    	if(bgmName != "")
    		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(SoundManager.CHANNEL_NUM.CH_0, bgmName, true, 1f);
    }
}
