/*
 * Fades a set of Image and RawImage components in or out. On first use it captures their current
 * colors as the full-visibility targets. Each timed fade replaces the T_AnimCmd with a new one
 * that sets the starting alpha, scales each captured alpha by the eased value every frame, and
 * finally writes the exact end colors. Update drives the command every frame, and IsAnimEnd
 * reports completion.
 */
using UnityEngine;

//GameObjectのImageのA値をフェードで切り替える。
public class T_ImageAlphaFade : MonoBehaviour
{
	//フェイドを行うターゲットのImage
	[SerializeField] UnityEngine.UI.Image[] imgAlpha;

	//フェイドを行うターゲットのRawImage
	[SerializeField] UnityEngine.UI.RawImage[] rawImgAlpha;

	//イージングタイプ
	[SerializeField] T_Ease.eType easeType;

	//ターゲットのカラー値
	Color[] colImg;
	/// <summary>
	/// The captured colors serve as the fully visible targets for all later fades.
	/// </summary>
	Color[] colRawImg;

	//実行管理クラス
	T_AnimCmd cmd = new T_AnimCmd();

	//毎フレーム更新処理
	void Update ()
	{
		//実行管理クラスを更新
		cmd.Update();
	}

	//カラー値をセットアップ
	void SetupAlpha ()
	{
		//カラー値の取得がすでに行われていれば実行しない
		if(colImg != null) return;
		// If either array is already filled, capture has happened, so colors are read only once.
		// Alpha changes made by fades are never captured as new targets.
		if(colRawImg != null) return;

		//Image
		if (imgAlpha.Length != 0)
		{
			colImg = new Color[imgAlpha.Length];
			for(int i = 0; i<imgAlpha.Length; i++) colImg[i] = imgAlpha[i].color;
		}

		//RawImage
		if (rawImgAlpha.Length != 0)
		{
			colRawImg = new Color[rawImgAlpha.Length];
			for(int i = 0; i<rawImgAlpha.Length; i++) colRawImg[i] = rawImgAlpha[i].color;
		}
	}

	//フェードイン開始
	public void StartFadeIn (float time = 0.5f)
	{
		//切り替えを行う対象がない場合は処理を行わない
		if (imgAlpha.Length == 0 && rawImgAlpha.Length == 0) return;

		//A値の退避
		SetupAlpha();

		//timeでの指定が0以下なら即時切り替え
		if(time <= 0)
		{
			// With zero time a running fade is stopped and the full colors are applied at once.
			cmd.Stop();
			for(int i = 0; i<imgAlpha.Length; i++)
			{
				imgAlpha[i].color = colImg[i];
			}
			for(int i = 0; i<rawImgAlpha.Length; i++)
			{
				rawImgAlpha[i].color = colRawImg[i];
			}
			return;
		}
		
		//レンジ等による処理を管理するクラスを生成
		T_Ease ease = new T_Ease();
		
		//アニメーション管理クラスを生成
		cmd = new T_AnimCmd();

		//アニメーション管理クラスの登録
		cmd
			.OnStart(()=>{
				//透明化
				for(int i = 0; i<imgAlpha.Length; i++)
				{
					// Alpha is set to 0 before the first eased frame so the fade-in starts fully
					// hidden.
					imgAlpha[i].color = new Color(colImg[i].r, colImg[i].g, colImg[i].b, 0);
				}
				for(int i = 0; i<rawImgAlpha.Length; i++)
				{
					rawImgAlpha[i].color = new Color(colRawImg[i].r, colRawImg[i].g, colRawImg[i].b, 0);
				}

				ease.StartEase(easeType, time, 1.70158f);
			})
			//アニメーション
			.Append(()=>{
				ease.Update(1f);

				//状態を取得
				float vec = ease.GetValueNow();
				//Image
				for(int i = 0; i<imgAlpha.Length; i++)
				{
					// Each alpha is the captured alpha times the eased value, for example 0.8 ×
					// 0.5 = 0.4. Back-out easing can briefly push it above the captured alpha.
					imgAlpha[i].color = new Color(colImg[i].r, colImg[i].g, colImg[i].b, colImg[i].a*vec);
				}
				//RawImage
				for(int i = 0; i<rawImgAlpha.Length; i++)
				{
					rawImgAlpha[i].color = new Color(colRawImg[i].r, colRawImg[i].g, colRawImg[i].b, colRawImg[i].a*vec);
				}

				return ease.IsEaseEnd();
			})
			//アニメーション終了時の処理
			.OnEnd(()=>{
				//Image
				for(int i = 0; i<imgAlpha.Length; i++)
				{
					// Writing the exact captured colors removes any overshoot or leftover from the
					// last frame.
					imgAlpha[i].color = colImg[i];
				}
				//RawImage
				for(int i = 0; i<rawImgAlpha.Length; i++)
				{
					rawImgAlpha[i].color = colRawImg[i];
				}
			})
			.Start();
	}

	//フェードアウト開始
	public void StartFadeOut (float time = 0.5f)
	{
		//切り替えを行う対象がない場合は処理を行わない
		if (imgAlpha.Length == 0 && rawImgAlpha.Length == 0) return;

		//A値の退避
		SetupAlpha();

		//timeでの指定が0以下なら即時切り替え
		if(time <= 0)
		{
			cmd.Stop();
			for(int i = 0; i<imgAlpha.Length; i++)
			{
				imgAlpha[i].color = new Color(colImg[i].r, colImg[i].g, colImg[i].b, 0);
			}
			for(int i = 0; i<rawImgAlpha.Length; i++)
			{
				rawImgAlpha[i].color = new Color(colRawImg[i].r, colRawImg[i].g, colRawImg[i].b, 0);
			}
			return;
		}
		
		//レンジ等による処理を管理するクラスを生成
		T_Ease ease = new T_Ease();
		
		//アニメーション管理クラスを生成
		cmd = new T_AnimCmd();

		//アニメーション管理クラスの登録
		cmd
			.OnStart(()=>{
				//不透明化
				for(int i = 0; i<imgAlpha.Length; i++)
				{
					imgAlpha[i].color = colImg[i];
				}

				ease.StartEase(easeType, time, 1.70158f);
			})
			//アニメーション
			.Append(()=>{
				ease.Update(1f);

				//状態を取得
				float vec = ease.GetValueNow();

				//Image
				for(int i = 0; i<imgAlpha.Length; i++)
				{
					// Each alpha is the captured alpha times (1 − value), for example 0.8 × (1 −
					// 0.25) = 0.6.
					imgAlpha[i].color = new Color(colImg[i].r, colImg[i].g, colImg[i].b, colImg[i].a*(1-vec));
				}
				//RawImage
				for(int i = 0; i<rawImgAlpha.Length; i++)
				{
					rawImgAlpha[i].color = new Color(colRawImg[i].r, colRawImg[i].g, colRawImg[i].b, colRawImg[i].a*(1-vec));
				}

				return ease.IsEaseEnd();
			})
			//アニメーション終了時の処理
			.OnEnd(()=>{
				//Image
				for(int i = 0; i<imgAlpha.Length; i++)
				{
					// The fade-out ends with exactly zero alpha while keeping the captured RGB.
					imgAlpha[i].color = new Color(colImg[i].r, colImg[i].g, colImg[i].b, 0);
				}
				//RawImage
				for(int i = 0; i<rawImgAlpha.Length; i++)
				{
					rawImgAlpha[i].color = new Color(colRawImg[i].r, colRawImg[i].g, colRawImg[i].b, 0);
				}
			})
			.Start();
	}

	//アニメーションが終了したか
	public bool IsAnimEnd ()
	{
		// This is true before any fade has run, because a new T_AnimCmd starts ended, and also
		// after an instant switch, which calls Stop.
		return cmd.IsAnimEnd();
	}
}
