/*
 * Cycles the sprites in imageList on this object's Image, changing frame once per interval and
 * pausing for loopDelay before each repeat. Other scripts start or stop it through show, which
 * resets to the first frame first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
//連番ファイルのティガ表示用
//他スクリプトから呼び出しのみ
public class imageAnimation : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (doAnimation)
        {
            this.animationTimer += Time.deltaTime;
            // The timer resets to 0 instead of subtracting the interval, so any overshoot is
            // dropped and each frame lasts slightly longer than interval.
            if (this.animationTimer > this.interval)
            {
                this.animationTimer = 0;
                //次の画像へ
                this.nowindex++;
                if (this.nowindex >= imageList.Count)
                {
                    //終了
                    this.nowindex = 0;
                    // The timer is set negative here, so frame 0 waits for loopDelay plus
                    // interval. With 0.5 and 0.1, that is about 0.6 seconds.
                    this.animationTimer -= loopDelay;
                }
            }
            // The sprite is assigned every frame, which depends on SetDefault having fetched
            // target. show always calls SetDefault first.
            target.sprite = imageList[nowindex];
        }

    }

    /// <summary>
    /// Stops the animation and shows the first sprite. An empty imageList leaves both target and
    /// the sprite untouched.
    /// </summary>
    public void SetDefault()
    {
        this.doAnimation = false;
        this.nowindex = 0;

        if (this.imageList.Count > 0)
        {
            this.target = this.GetComponent<Image>();
            this.target.sprite = imageList[0];
        }
    }

    public void show(bool flag)
    {
        this.SetDefault();
        if (flag == true && this.imageList.Count > 0)
        {

            // With an empty list, the animation stays off, so Update never indexes into the empty
            // list.
            this.doAnimation = true;
        }
    }

    public List<Sprite> imageList;
    public float interval = 0.1f;
    public float loopDelay;//ループするときの待機時間

    private Image target;
    private bool doAnimation;
    private float animationTimer;
    private int nowindex;

}
