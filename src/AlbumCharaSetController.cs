/*
 * Edits one character's album display settings through four menu items: size, time, pose and face.
 * Setup loads the saved indices from userDataUtil.optionSaveData into the items and passes each
 * one setChara as its callback. Every change then rebuilds a file name and asks
 * charaSingleController to show it, falling back to a placeholder when that fails. SaveSetting
 * writes the selections back and saves them, or reverts while the placeholder is showing. Update
 * moves the active menu by up/down keys or mouse hover. Init must fill menuList before anything
 * indexes it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AlbumCharaSetController : MonoBehaviour {

    // エディタから接続する設定メニューオブジェクト
    public GameObject sizeMenuObj;
    public GameObject timeMenuObj;
    public GameObject poseMenuObj;
    public GameObject faceMenuObj;

    // エディタから接続するキャラ表示オブジェクト
    public GameObject charaMainObj;
    public GameObject noCharaObj;

    // 内部データ
    private List<AlbumCharaSetMenuItem> menuList = new List<AlbumCharaSetMenuItem>();
    private int charaIndex;
    private int workMenuIndex;

    private void OnEnable() {
    }

    public void Init() {

        // This guard keeps the list at four entries even though Init runs every frame.
        if (menuList.Count==0) { 
            // menuListの追加
            menuList.Add(sizeMenuObj.GetComponent<AlbumCharaSetMenuItem>());
            menuList.Add(timeMenuObj.GetComponent<AlbumCharaSetMenuItem>());
            menuList.Add(poseMenuObj.GetComponent<AlbumCharaSetMenuItem>());
            menuList.Add(faceMenuObj.GetComponent<AlbumCharaSetMenuItem>());
        }
    }

    // キャラの設定を開始する
    public void Setup(int _charaIndex) {

        // 初期化
        Init();

		charaIndex  = _charaIndex;

        // キャラの設定
        int index = charaIndex;
        // Row 0 holds the character code, row 1 the pose codes and row 2 the face codes, as
        // getCharaFileName reads them.
        string[][] nameList = AlbumTable.getNameList(index);

        // 匠の表情数上書き
        int pose_max = nameList[1].Length;
        // Index 10 gets 6 poses because getCharaFileName spreads them over three name tables with
        // two poses each.
        if (index==10) {
            pose_max = 6;
        }
        int face_max = nameList[2].Length;

        menuList[0].Setup(userDataUtil.optionSaveData.AlbumSize[index], setChara);
        menuList[1].Setup(userDataUtil.optionSaveData.AlbumTime[index], setChara);
        // SetMax comes before Setup so the saved index is wrapped against the right count. Size
        // and time have no max set here and wrap on their sprite count.
        menuList[2].SetMax(pose_max);
        menuList[2].Setup(userDataUtil.optionSaveData.AlbumPose[index], setChara);
        menuList[3].SetMax(face_max);
        menuList[3].Setup(userDataUtil.optionSaveData.AlbumFace[index], setChara);

        // The menu items' Setup does not call back, so the picture is built once here.
        setChara();
    }

    public void RevertSetting() {
        // Reloads the saved values, dropping any unsaved menu changes.
        Setup(charaIndex);
    }

    public void SaveSetting() {
        // An active placeholder means the last setChara found no image for the current choice.
        if (noCharaObj.activeSelf) {
            // 無効なDDの場合は保存を行わない
            RevertSetting();
            return;
        }

        userDataUtil.optionSaveData.AlbumChara = charaIndex;
        userDataUtil.optionSaveData.AlbumSize[charaIndex] = menuList[0].getSelect();
        userDataUtil.optionSaveData.AlbumTime[charaIndex] = menuList[1].getSelect();
        userDataUtil.optionSaveData.AlbumPose[charaIndex] = menuList[2].getSelect();
        userDataUtil.optionSaveData.AlbumFace[charaIndex] = menuList[3].getSelect();
        userDataUtil.saveOption();
    }

    // キャラ設定情報からファイル名を取得
    public string getCharaFileName(int index, int size, int time, int pose, int face) {
        // Needed because this can run before Setup or Update has filled menuList.
        Init();

        int nameIndex = index;
        // Example: index 10 with pose 5 gives nameIndex 12 and pose 1.
        if (nameIndex==10) { 
            // 匠の場合（ポーズ・表情を2アニメで3セットで計6パターンあるとする）
            nameIndex += (pose/2);
            pose %= 2;
        }
        string[][] nameList = AlbumTable.getNameList(nameIndex);

        int face_max = nameList[2].Length;
        menuList[3].SetMax(face_max);
        // A face past the new entry's count wraps to the first, as the face menu wraps it.
        if (face > face_max - 1) {
            // Setup also rebinds the face item's callback to setChara and redraws its number; it
            // does not call back, so there is no recursion.
            menuList[3].Setup(face, setChara);
            face = menuList[3].getSelect();
        }

        // "C" plus the character, pose and face codes, then S/M/L for size and 0/1/2 for time; a
        // size or time outside 0 to 2 adds nothing.
        string fileName = "C" + nameList[0][0] + nameList[1][pose] + nameList[2][face];
        switch (size) {
            case 0: fileName += "S"; break;
            case 1: fileName += "M"; break;
            case 2: fileName += "L"; break;
        }
        switch (time) {
            case 0: fileName += "0"; break;
            case 1: fileName += "1"; break;
            case 2: fileName += "2"; break;
        }

        return fileName;
    }

    // キャラの表情を変更（設定をもとにキャラ表示を変更）
    void setChara() {
        int size = menuList[0].getSelect();
        int time = menuList[1].getSelect();
        int pose = menuList[2].getSelect();
        int face = menuList[3].getSelect();
        // The raw charaIndex is passed here; getCharaFileName does the table remapping for index
        // 10.
        string fileName = getCharaFileName(charaIndex, size, time, pose, face);

        // 指定キャラが存在しない場合は代わりの画像を表示
        if (!charaMainObj.GetComponent<charaSingleController>().SetFace(fileName)) {
            // The menus stay as chosen, and SaveSetting will refuse to store this choice.
            noCharaObj.SetActive(true);
            charaMainObj.SetActive(false);
            Debug.Log("NO CHARA:" + fileName);
            return;
        }

        noCharaObj.SetActive(false);
        charaMainObj.SetActive(true);

        // Only reached when the image loaded.
        ChangeCharaSetting();
    }

	// Update is called once per frame
	void Update() {
        Init();

        // キー入力によるメニューのアクティブ変更イベント
        if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP)) {
            workMenuIndex--;
            if (workMenuIndex<0) {
                workMenuIndex = menuList.Count - 1;
            }
            menuList[workMenuIndex].setActive(true);
        } else if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN)) {
            workMenuIndex++;
            if (workMenuIndex > menuList.Count-1) {
                workMenuIndex = 0;
            }
            menuList[workMenuIndex].setActive(true);
        }

        // マウス操作によるメニューのアクティブ変更イベント
        if (SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(sizeMenuObj)) {
            menuList[0].setActive(true);
            workMenuIndex = 0;
        } 
        if (SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(timeMenuObj)) {
            menuList[1].setActive(true);
            workMenuIndex = 1;
        } 
        if (SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(poseMenuObj)) {
            menuList[2].setActive(true);
            workMenuIndex = 2;
        } 
        if (SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(faceMenuObj)) {
            menuList[3].setActive(true);
            workMenuIndex = 3;
        } 

        // アクティブ以外はメニューを強制解除
        for (int i = 0; i < menuList.Count; i++) {
            if (i!=workMenuIndex) { 
                menuList[i].setActive(false);
            }
        }
    }

	public void click() {
	}


    void ChangeCharaSetting() {
        // Alpha is set to 0 first so the fade always starts from invisible.
        charaMainObj.GetComponent<spriteBase>().color = new Color(1, 1, 1, 0);
        charaMainObj.GetComponent<spriteBase>().FadeIn(0, 0.8f, 100);

        // Finishes any running tweens on the transform at once, so a leftover motion does not
        // continue after the change.
        charaMainObj.transform.DOComplete();
    }
}
