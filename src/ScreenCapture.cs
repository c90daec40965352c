/*
 * Renders cameras into off-screen render textures and reads the pixels back into textures to make
 * screenshots. CaptchaScreen returns a full-size sprite of what targetCam sees.
 * MakeScreenShotByteData renders targetCam, shows that image on imgGameScreen so that targetUICam
 * can capture it with the UI on top, then shrinks the result and encodes it as PNG bytes.
 * SaveCaptchaScreen writes those bytes to a numbered file, and the static GetScreenShot overloads
 * turn PNG files or bytes back into sprites. Each capture swaps a camera's targetTexture and
 * RenderTexture.active for a moment and puts them back before moving on.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class ScreenCapture : SingletonMonoBehaviour<ScreenCapture>
{
	public Camera targetCam;

    public Camera targetUICam;

    [SerializeField] private UnityEngine.UI.RawImage imgGameScreen;

    //プレイヤーの作成したカスタムロード画像用のスクリーンショット
    public Sprite CaptchaScreen()
	{
		// Both the texture and the render texture take their size from CoordinateDef.ValidWidth
		// and ValidHeight, so ReadPixels copies the whole render with nothing cropped.
		Texture2D texture = new Texture2D((int)CoordinateDef.ValidWidth, (int)CoordinateDef.ValidHeight, TextureFormat.RGB24, false);//FHD
		RenderTexture renderTexture = new RenderTexture((int)CoordinateDef.ValidWidth, (int)CoordinateDef.ValidHeight, 24);

		// The camera's own output target is kept here so it can go back to normal after this
		// one-off render.
		RenderTexture defaultTarget = targetCam.targetTexture;

		targetCam.targetTexture = renderTexture;

		// Render draws into renderTexture straight away, outside the normal frame loop.
		targetCam.Render();

		targetCam.targetTexture = defaultTarget;

		//RenderTexture保存
		RenderTexture.active = renderTexture;
		// ReadPixels reads from RenderTexture.active, which is why active is set just before it.
		// Apply uploads the pixels so the sprite shows them.
		texture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
		texture.Apply();
		// Cleared before the render texture is destroyed on the next line.
		RenderTexture.active = null;
		Destroy(renderTexture);

		// The pivot is the centre here, while the GetScreenShot overloads use the bottom-left
		// corner.
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	//スクリーンショットを保存を保存して、パスを返す。
	public string SaveCaptchaScreen(int index)
	{
		// The two-digit index names the file in persistentDataPath, so index 3 gives "03.png".
		string path = Application.persistentDataPath + "/" + index.ToString("00")+ ".png";

		// The bytes are the reduced PNG built by MakeScreenShotByteData, not a full-size image.
		var data = MakeScreenShotByteData();
		File.WriteAllBytes(path, data);

		return path;
	}

    //スクリーンショットをバイトデータで作成。
    public byte[] MakeScreenShotByteData()
    {
		Texture2D texture = new Texture2D((int)CoordinateDef.ValidWidth, (int)CoordinateDef.ValidHeight, TextureFormat.RGB24, false);//FHD
		RenderTexture renderTexture = new RenderTexture((int)CoordinateDef.ValidWidth, (int)CoordinateDef.ValidHeight, 0);

		RenderTexture defaultTarget = targetCam.targetTexture;

		targetCam.targetTexture = renderTexture;

		targetCam.Render();

		targetCam.targetTexture = defaultTarget;

        //RenderTexture保存
        RenderTexture.active = renderTexture;
        texture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
        texture.Apply();
        RenderTexture.active = null;
        Destroy(renderTexture);

        // The game camera's image is put on imgGameScreen so the UI camera's render has it under
        // the UI. ForceRebuildLayoutImmediate applies the layout now, before the Render call,
        // without waiting for the next frame.
        imgGameScreen.gameObject.SetActive(true);
        imgGameScreen.texture = texture;
        LayoutRebuilder.ForceRebuildLayoutImmediate(imgGameScreen.rectTransform);

        var uiTexture = new Texture2D((int)CoordinateDef.ValidWidth, (int)CoordinateDef.ValidHeight, TextureFormat.RGB24, false);//FHD
        renderTexture = new RenderTexture((int)CoordinateDef.ValidWidth, (int)CoordinateDef.ValidHeight, 0);

        defaultTarget = targetUICam.targetTexture;

        targetUICam.targetTexture = renderTexture;

        targetUICam.Render();

        targetUICam.targetTexture = defaultTarget;

        //RenderTexture保存
        RenderTexture.active = renderTexture;
        uiTexture.ReadPixels(new Rect(0, 0, uiTexture.width, uiTexture.height), 0, 0);
        uiTexture.Apply(); 
        RenderTexture.active = null;
        Destroy(renderTexture);
        
        // The image is cleared and hidden again so it only takes part in this capture.
        imgGameScreen.texture = null;
        imgGameScreen.gameObject.SetActive(false);

        // 映像を縮小して保存する。
        int div = 12;
        // Each side is divided by div. With a width of 1920 the thumbnail is 160 wide. Sampling is
        // nearest-pixel with no averaging: thumbnail pixel (x, y) copies source pixel (12x, 12y).
        Texture2D scaleTexture = new Texture2D((int)CoordinateDef.ValidWidth / div, (int)CoordinateDef.ValidHeight / div, TextureFormat.RGB24, false);
        for (int x = 0; x < scaleTexture.width; x++)
        {
            for (int y = 0; y < scaleTexture.height; y++)
            {
                scaleTexture.SetPixel(x, y, uiTexture.GetPixel(div * x, y * div));
            }
        }

        //スクリーンショットをPNG画像として変換。
        var imageBin= scaleTexture.EncodeToPNG();

        //テクスチャの破棄。
        Destroy(texture);
        // The capture textures are destroyed after encoding, so only the PNG bytes outlive this
        // call.
        Destroy(uiTexture);
        Destroy(scaleTexture);


        return imageBin;
    }

    //指定パスのスクリーンショットからSpriteを返す
    public static Sprite GetScreenShot(string path)
    {
		//ファイルからすべてのバイトを読み込む。
		byte[] imageBin = File.ReadAllBytes(path);

		// The 2x2 size is only a placeholder. LoadImage resizes the texture to the PNG's own size,
		// so rect covers the whole image.
		Texture2D texture = new Texture2D(2, 2);
		//テクスチャにPNG画像のバイトデータからテクスチャを作成。(画像サイズ引数なし)
		ImageConversion.LoadImage(texture, imageBin);
		Rect rect = new Rect(0, 0, texture.width, texture.height);

		return Sprite.Create(texture, rect, Vector2.zero);
    }


    //バイトデータからSpriteを返す
    public static Sprite GetScreenShot(byte[] data)
    {

        // LoadImage resizes this texture to the PNG's dimensions, as in the path overload. The
        // sprite pivot is the bottom-left corner.
        Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);

        //テクスチャにPNG画像のバイトデータからテクスチャを作成。(画像サイズ引数なし)
        ImageConversion.LoadImage(texture, data);
        Rect rect = new Rect(0, 0, texture.width, texture.height);

        return Sprite.Create(texture, rect, Vector2.zero);
    }


}
