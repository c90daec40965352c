/*
 * Drives a fixed set of script-addressed images. Each command takes string arguments, turns them
 * into integers through constValue.GetIntValue, and forwards them to the spriteBase at that index.
 * Start must run before any command: it fills imageList, effectList and effectSettingList in step
 * with imageObjList, so one index means the same object in all of them. Time arguments are divided
 * by 60 before being passed on, and are forced to zero while scriptPlayer.skip, skipSwitch or
 * doJump is set. The effect strings kept per image let save and load write out and re-apply
 * effects along with each image's other settings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIEffects;
using UnityEngine.EventSystems;

public class spriteController : MonoBehaviour
{
	/// <summary>
	/// The order of these objects defines the index every command uses. Each object needs a
	/// spriteBase, because Start reads its colour.
	/// </summary>
	public List<GameObject> imageObjList = new List<GameObject>();

	protected List<spriteBase> imageList = new List<spriteBase>();
	private List<UIEffect> effectList = new List<UIEffect>();
	/// <summary>
	/// Holds, for each image, the last type and parameter strings that SetEffect accepted, so save
	/// can pass them to getSettingData. An entry stays null until SetEffect receives non-empty
	/// arguments for that index.
	/// </summary>
	private List<EffectSetting> effectSettingList = new List<EffectSetting>();
	private class EffectSetting
	{
		public string type;
		public string para;
	}

	private struct sortPri
	{
		public int order;
		public int priority;
	}

	protected void Start ()
	{
		imageList.Clear();
		for (int i = 0; i < imageObjList.Count; i++) {
			spriteBase sb = imageObjList [i].GetComponent<spriteBase> ();
			// Each image starts fully transparent with its RGB kept, so it stays hidden until it
			// is faded in or its settings are loaded.
			sb.color = new Color (sb.color.r, sb.color.g, sb.color.b, 0);
			imageList.Add (sb);
			UIEffect uie = imageObjList [i].GetComponent<UIEffect> ();
			effectList.Add (uie);
			effectSettingList.Add (new EffectSetting ());
		}
	}

	private void Update()
	{
	}
	
	public void stopAllAction()
	{
		for (int i = 0; i < imageList.Count; i++)
		{
			imageList[i].stopAllAction();
		}
	} 

	public bool isAction( string no)
	{
		int iNo = constValue.GetIntValue( no );
		return imageList[ iNo ].isAction();
	}

	/// <summary>
	/// After the new priority is stored, spriteLayer re-sorts all of its children, so the draw
	/// order changes at once.
	/// </summary>
	public void updatePriority(string no, string pri)
	{
		int iNo  = constValue.GetIntValue( no );
		int iPri = constValue.GetIntValue( pri );
		imageList[ iNo ].priority = iPri;
		spriteLayer.Instance.updatePriority();
	}

	/// <summary>
	/// Passes true only when the flag parses to 1; every other value passes false.
	/// </summary>
	public void Show( string no, string flag )
	{
		int iNo   = constValue.GetIntValue( no );
		int iFlag = constValue.GetIntValue( flag );
		imageList[ iNo ].Show(iFlag==1);
	}

	public void SetTextureFromSprite(string no, Sprite sp)
	{
		int iNo = constValue.GetIntValue(no);
		imageList[iNo].SetTextureFromSprite(sp);
	}

	/// <summary>
	/// Unlike the other commands, this takes an already-numeric index. If a type-43 fade left the
	/// TVNoise material on the image, that material is removed and UIEffect is re-enabled before
	/// the new texture is set.
	/// </summary>
	public void SetTexture(int no, string name)
	{
		if (imageList[no].material != null && imageList[no].material.name == "TVNoise")
		{
			effectList[no].enabled = true;
			imageList[no].material = null;
		}
		imageList[no].SetTexture(name);
	}

	public void SetCenter( string no, string posIndex )
	{
		int iNo = constValue.GetIntValue( no );
		int iPosIndex = constValue.GetIntValue( posIndex );

		// Stays (0, 0) when the index is outside 0 to 8, which matches case 6.
		Vector2 opos = new Vector2( 0,  0 );	// 左下
		// Indices 0 to 8 walk a 3×3 grid row by row from the top left. x is 0 at the left and y is
		// 1 at the top, so index 5 gives (1, 0.5).
		switch( iPosIndex )
		{
			case 0:	//左上
				opos  = new Vector2( 0 ,  1 );
			break;
			case 1:	//中上
				opos  = new Vector2( 0.5f,  1 );
			break;
			case 2:	//右上
				opos  = new Vector2( 1 ,  1 );
			break;
			case 3:	//左(真ん中)
				opos  = new Vector2( 0 ,  0.5f );
			break;
			case 4:	//中真ん
				opos  = new Vector2( 0.5f,  0.5f );
			break;
			case 5:	//右真ん中
				opos  = new Vector2( 1 ,  0.5f );
			break;
			case 6:	//左下
				opos  = new Vector2( 0 ,  0 );
			break;
			case 7:	//中下
				opos  = new Vector2( 0.5f,  0 );
			break;
			case 8:	//右下
				opos  = new Vector2( 1 ,  0 );
			break;
		}
		imageList[ iNo ].SetCenterFix( opos.x, opos.y );

	}

	public void SetCenterPos( string no, string posx, string posy, bool isChara=false )
	{
		// Character images are lifted by 35 units on y, so y 100 becomes 135 for a character.
		int offset = isChara?35:0;
		int iNo   = constValue.GetIntValue( no );
		int iPosX = constValue.GetIntValue( posx );
		int iPosY = constValue.GetIntValue( posy );
		imageList[ iNo ].SetCenter( iPosX, iPosY +offset  );
	}

	/// <summary>
	/// Applies the same 35-unit character lift as SetCenterPos.
	/// </summary>
	public void SetPos( string no, string posx, string posy, bool isChara=false )
	{
		int offset = isChara?35:0;
		int iNo   = constValue.GetIntValue( no );
		int iPosX = constValue.GetIntValue( posx );
		int iPosY = constValue.GetIntValue( posy );
		imageList[ iNo ].SetPos( iPosX, iPosY +offset);
	}
	
	public void SetHV( string no, string lr, string ud)
	{
		int iNo  = constValue.GetIntValue( no );
		int ilr  = constValue.GetIntValue( lr );
		int iud  = constValue.GetIntValue( ud );
		imageList[ iNo ].SetHV( ilr == 1, iud == 1 );
	}

	public void SetScale( string no, string scalex, string scaley, string time )
	{
		int iNo = constValue.GetIntValue( no );
		int ix  = constValue.GetIntValue( scalex );
		int iy  = constValue.GetIntValue( scaley ); 
		int t   = constValue.GetIntValue( time );
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) t = 0;
		// The scale arguments are percents and the time is divided by 60, so 150, 50, 30 become
		// 1.5, 0.5 and 0.5.
		imageList[ iNo ].SetScale( ix / 100f, iy / 100f, t / 60f);
	}

	public void SetMove( string no, string type, string x, string y, string time )
	{
		int iNo = constValue.GetIntValue( no );
		int iType = constValue.GetIntValue( type );
		int ix  = constValue.GetIntValue( x );
		int iy  = constValue.GetIntValue( y ); 
		int t   = constValue.GetIntValue( time );
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) t = 0;
		imageList[ iNo ].SetMove( iType, ix, iy, t / 60f);
	}

	public void SetMoveAdd( string no, string type, string x, string y, string time )
	{
		int iNo = constValue.GetIntValue( no );
		int iType = constValue.GetIntValue( type );
		int ix  = constValue.GetIntValue( x );
		int iy  = constValue.GetIntValue( y ); 
		int t   = constValue.GetIntValue( time );
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) t = 0;
		imageList[ iNo ].SetMoveAdd( iType, ix, iy, t / 60f);
	}

	public void StartWave( string no, string type, string max, string time )
	{
		int iNo    = constValue.GetIntValue( no );
		int iType  = constValue.GetIntValue( type );
		int iMax   = constValue.GetIntValue( max );
		int iTime  = constValue.GetIntValue( time ); 
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) iTime = 0;
		imageList[ iNo ].SetWave( iType, iMax, iTime / 60f);
	}
	public void StopWave( string no )
	{
		int iNo = constValue.GetIntValue( no );
		imageList[ iNo ].StopWave();
	}
	
	public void FadeRate( string no, string type, string time, string fadeRate )
	{
		int iNo = constValue.GetIntValue( no );
		int t   = constValue.GetIntValue( time );
		// The rate is a percent: above the current alpha fades in to it, otherwise fades out to it.
		float rate = constValue.GetIntValue( fadeRate );
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) t = 0;
		//表示されていなければ表示から
		if (imageList[ iNo ].color.a * 100f < rate)
		{
			imageList[iNo].FadeIn( 0, t / 60f, rate);
		}
		else
		{
			imageList[iNo].FadeOut( 0, t / 60f, rate);
		}
	}

	public void FadeIn( string no, string type, string time )
	{
		int iNo   = constValue.GetIntValue( no );
		int iType = constValue.GetIntValue( type );
		int t     = constValue.GetIntValue( time );
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) t = 0;
		// Type 43 turns UIEffect off and puts the TVNoise material on the image. SetTexture or
		// SetEffect can later swap it back.
		if(iType == 43)
		{
			effectList[iNo].enabled = false;
			imageList[iNo].material = Resources.Load<Material>("TVNoise");
		}
		// The object is activated before fading so a deactivated image can appear. FadeOut does
		// not deactivate it.
		imageObjList[iNo].SetActive(true);
		imageList[ iNo ].FadeIn(iType, t / 60f, 100);
	}

	public void FadeOut( string no, string type, string time )
	{
		int iNo   = constValue.GetIntValue( no );
		int iType = constValue.GetIntValue( type );
		int t     = constValue.GetIntValue( time );
		//★☆★スキップ★☆★
		if (scriptPlayer.skip || scriptPlayer.skipSwitch || scriptPlayer.doJump) t = 0;
		if (iType == 43)
		{
			effectList[iNo].enabled = false;
			imageList[iNo].material = Resources.Load<Material>("TVNoise");
		}
		imageList[ iNo ].FadeOut(iType, t / 60f, 0);
	}

	public void SetEffect(string no, string type, string param)
	{
		int iNo = constValue.GetIntValue(no);
		//超絶ハードコーディング
		if (type == "" || param == "")
		{
			return;
		}
		int iType = constValue.GetIntValue(type);
		int para = constValue.GetIntValue(param);
		effectSettingList[iNo].type = type;
		effectSettingList[iNo].para = param;
		// Type 1 with parameter 0, 1 or 2 chooses the plain image, the UI_ADD material, or
		// UIEffect's negative. Other parameters under type 1 change nothing, though the strings
		// are still stored.
		if(iType == 1)
		{
			if(para == 0)
			{
		        effectList[iNo].enabled = false;
				imageList[iNo].material = null;
			}
			else if (para == 1)
			{
				effectList[iNo].enabled = false;
				imageList[iNo].material = Resources.Load<Material>("UI_ADD");
			}
			else if (para == 2)
			{
				effectList[iNo].enabled = true;
				imageList[iNo].material = null;
				effectList[iNo].effectMode = EffectMode.Nega;
			}
		}
		else if (iType == 101 && para != 0)
		{
			effectList[iNo].enabled = true;
			imageList[iNo].material = null;
			if(para == 1)
			{
				effectList[iNo].effectMode = EffectMode.Grayscale;
			}
			else if (para == 2)
			{
				effectList[iNo].effectMode = EffectMode.Sepia;
			}
			else if (para == 3)
			{
				// Blur sets only blurMode, so any effectMode that was set earlier stays active
				// with it.
				effectList[iNo].blurMode = BlurMode.DetailBlur;
			}
			else if (para == 5)
			{
				effectList[iNo].effectMode = EffectMode.Nega;
			}
		}
		else
		{
			// Any other type, including 101 with parameter 0, resets UIEffect to its defaults and
			// disables it. The material is not changed.
			effectList[iNo].effectMode = EffectMode.None;
			effectList[iNo].blurMode = BlurMode.None;
			effectList[iNo].colorMode = ColorMode.Multiply;
			effectList[iNo].colorFactor = 1;
			effectList[iNo].enabled = false;
		}
	}

	/// <summary>
	/// Builds one SettingData per image in index order, including that image's effect strings, and
	/// passes type straight to userDataUtil.saveSpriteData.
	/// </summary>
	public void save(int type)
	{
		List<spriteBase.SettingData> list= new List<spriteBase.SettingData>();

		for (int i = 0; i < imageList.Count; i++) 
		{
            list.Add(imageList[i].getSettingData(effectSettingList[i].type, effectSettingList[i].para));
		}
        userDataUtil.saveSpriteData(list,type);
	}
    public void load(int type)
    {
        List<spriteBase.SettingData> list = userDataUtil.getSpriteData(type);
        for (int i = 0; i < list.Count; i++)
        {
            imageList[i].setSettingData(list[i]);
            // Effects are re-applied through SetEffect, which also restores effectSettingList for
            // the next save. An effect set since then is cleared first, for an entry saved with none.
            if (!string.IsNullOrEmpty(effectSettingList[i].type)) SetEffect(i.ToString(), "1", "0");
            SetEffect(i.ToString(), list[i].EffType, list[i].EffPara);
        }
    }
}
