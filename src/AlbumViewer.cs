using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アルバムの一枚絵ビューア。セット内の解放済みの絵を順に表示し、最後の絵の次で閉じる。
/// </summary>
public class AlbumViewer : MonoBehaviour
{
    public GameObject imageObj;

    private int chara;
    private int set;
    private int pic;

    public void Setup(int charaIndex, int setIndex, int picIndex)
    {
        chara = charaIndex;
        set = setIndex;
        pic = picIndex;
        Show();
    }

    void Show()
    {
        string name = AlbumTable.getAlbumList(chara)[set][pic];
        imageObj.GetComponent<Image>().sprite = assetLoader.getSprite(name);
    }

    //セット内の次の解放済みの絵へ。なければ閉じる
    public void ShowNext()
    {
        string[] list = AlbumTable.getAlbumList(chara)[set];
        for (int i = pic + 1; i < list.Length; i++)
        {
            if (userDataUtil.checkAlbumFlag(list[i]))
            {
                pic = i;
                Show();
                return;
            }
        }
        gameObject.SetActive(false);
    }
}
