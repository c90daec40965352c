/*
 * Keeps the game's progress, options and save slots in static memory and stores them as
 * JsonUtility JSON, both in PlayerPrefs and in UTF-8 files under Application.persistentDataPath.
 * Script flags live in two int tables chosen by name: names starting with "SS" go to
 * SystemDataTable, which is saved in the all-data file and is not touched by slot loads, and every
 * other name goes to SingleDataTable, which belongs to the current playthrough and is copied into
 * singleSaveData when a slot is saved. Each load path first copies a file found on disk into
 * PlayerPrefs, so the file wins, and then parses PlayerPrefs. Slot listing, grouping and sorting
 * read a cached list that UpdateAllSingleSaveData fills, so it must run before them to reflect
 * stored data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Linq;
using UnityEngine.Video;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Steamworks;

/// <summary>
/// Every member is static, so the tables and singleSaveData carry over between scenes until they
/// are replaced by a load, clearSingleData or a new value.
/// </summary>
public static class userDataUtil
{

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // オプションモードの公開用変数
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // オプションモードの指定
    public enum OPTION_MODE
    {
        NONE = 0,  // 何も設定なし
        FLOWMAP,    // 分岐図画面で起動
        OPTIONDIALOG,   // オプション画面を開く
        LOADDIALOG,     // ロード画面を開く
        SERIDIALOG,     // セリフログ画面を開く
        KEYWORDDIALOG,  // キーワードログ画面を開く
        SUBSTORY,       // サブストーリー
        ENDING, // エンディング
    }

    // オプションモードの指定
    public static OPTION_MODE optionModeSelect = OPTION_MODE.NONE;

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // メインメニューからのショートカット設定用
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public enum MENU_SHORTCUT
    {
        NONE,
        FLOW,
        OPTION,
        LOAD,
        SAVE,
        KEYWORD
    }

    // メニューから開く際に設定するやつ
    public static MENU_SHORTCUT mainMenuShortcut = MENU_SHORTCUT.NONE;

    // スクリプト移動時に参照することでファイル名を参照できる
    public static string start_script_name = "SCRIPT/AS/main_sce.AS";
    public static string now_script_name = "";
    public static string last_script_name = "";

    // タイトル画面から遷移時に設定するセーブデータのインデックス番号
    // NewGame = -1, ContinueGame = 0以降の数字
    public static int LoadSaveDataIndex = -1;

    // メインメニュー選択状態
    public static int selectedMenuItem = -1;

    /// <summary>
    /// Holds SystemDataTable, KeywordTable and the read-script list; written by saveSystemData and
    /// read by loadSystemData.
    /// </summary>
    private const string filename_all_data = "sv_all.dat";
    /// <summary>
    /// A prefix: the slot number and ".dat" are appended, so slot 5 becomes "sv_single_5.dat".
    /// </summary>
    private const string filename_single_data = "sv_single_";
    private const string filename_option_data = "sv_option.dat";

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // ゲーム中変更値テーブル
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public static Dictionary<string, int> SystemDataTable = new Dictionary<string, int>();
    /// <summary>
    /// Holds every flag whose name does not start with "SS"; emptied by clearSingleData and rebuilt
    /// from a slot by load.
    /// </summary>
    public static Dictionary<string, int> SingleDataTable = new Dictionary<string, int>();

    /// <summary>
    /// Maps a keyword's index key to its state: 0 once added, 1 once read; a missing key reads as
    /// -1 through getKeywordState.
    /// </summary>
    private static Dictionary<string, int> KeywordTable = new Dictionary<string, int>();

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // ゲーム進行に関わるセーブはここにまとめています。
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    [System.Serializable]
    public class AllSaveData
    {
        // システムデータ
        public List<string> dataTableKey = new List<string>();
        public List<int> dataTableValue = new List<int>();

        // キーワードデータ
        public List<string> keywordTableKey = new List<string>();
        public List<int> keywordTableValue = new List<int>();

        // 読んだスクリプト
        public List<string> ReadedScriptFile = new List<string>();
    }
    /// <summary>
    /// Replaced as a whole by loadSystemData, so references to the old object do not see loaded
    /// data.
    /// </summary>
    private static AllSaveData allSaveData = new AllSaveData();


    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // ゲーム進行に関わるセーブはここにまとめています。
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // バックログ用のgoto記録のための構造体
    [System.Serializable]
    public struct GotoLabel
    {
        /// <summary>
        /// AddBranchedLabel and AddChosenLabel treat two labels as the same only when both fields
        /// match.
        /// </summary>
        public string scriptAs;
        public string name;

        public GotoLabel(string scriptAs, string name)
        {
            this.scriptAs = scriptAs;
            this.name = name;
        }
    }

    [System.Serializable]
    public class ScriptSaveData
    {
        /// <summary>
        /// The PlayerPrefs key the slot was written under, set by save; deleteSingle and
        /// SortSaveData find a slot by it.
        /// </summary>
        public string key;
        public string title;
        /// <summary>
        /// Written by save in "yyyy/MM/dd H:mm:ss" form and parsed back by CompareSaveTime; empty
        /// on a never-saved object.
        /// </summary>
        public string savingDate = "";
        /// <summary>
        /// save sets "quick" for quick saves and empty for normal ones, which tells the two apart
        /// since quick saves carry no new screenshot.
        /// </summary>
        public string screenshotPath = "";
        public int day;
        public int moon;
        public int bloodmeter;
        public byte[] screenshotByteData;

        /// <summary>
        /// Group the slot is listed under; save puts every quick save in group 9. groupOrder is its
        /// position inside that group, rewritten by SortSaveData, MoveSaveListGroup and
        /// ExchangeSavedata.
        /// </summary>
        public int groupID;
        public int groupOrder;

        // たとえばリトライとか回想とかなら、
        // このスクリプト名から
        // playerPrefsのintテーブルを参照する感じ
        public string nowScriptName;
        public int stepIndex;
        public string nowMessageText;
        public string nowMessageName;

        public List<spriteBase.SettingData> bg = new List<spriteBase.SettingData>();
        public List<spriteBase.SettingData> chara = new List<spriteBase.SettingData>();
        public List<spriteBase.SettingData> message = new List<spriteBase.SettingData>();

        // 環境エフェクト
        public int envEffType;
        public int envEffPara;

        // フェード
        public string fadeTextureName;
        public Color fadeColor;
        public float fadeRange;

        // 分岐図
        public List<string> scriptFile = new List<string>();
        public List<GotoLabel> branchedLabel = new List<GotoLabel>();
        public List<GotoLabel> chosenLabel = new List<GotoLabel>();

        // システムに保持する進行情報
        public List<string> dataTableKey = new List<string>();
        public List<int> dataTableValue = new List<int>();

        // BGM
        public string playingBGMName;

        // 判別用に保持する言語情報
        public int language;
    }
    /// <summary>
    /// The playthrough in progress: setters below fill it during play, save serializes it, and load
    /// replaces it with a parsed slot.
    /// </summary>
    public static ScriptSaveData singleSaveData = new ScriptSaveData();

    /// <summary>
    /// Cache of stored slots, refilled by UpdateAllSingleSaveData; other methods read it without
    /// reloading.
    /// </summary>
    private static List<ScriptSaveData> singleSaveDataList = new List<ScriptSaveData>();

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // オプションデータ
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    [System.Serializable]
    public class OptionData
    {
        public int skipType = 1;		// 1:すでに読んだテキストを既読スキップ  2:すべてに既読にしてスキップ
        public int keySkipType = 2;		// 1:すでに読んだテキストを既読スキップ  2:すべてに既読にしてスキップ
        public int alarmType;			// 0:最新のデータを上書き  1:特定のデータを上書きする  2:セーブ・ロード不可能
        public bool readedAll;		// true:未知の部分でも次々読む
        public bool notextinterval;	// true:文字表示の間隔を0にする
        public bool changeTextColor;	// true:既読テキストの表示色を変える
        public int SystemVoiceType;	// システムボイスの再生タイプ
        public bool isBGMSoftWhenVoicePlaying;	// BGMはボイス中にソフトにする
        public bool isHideWindowWhenVoicePlaying;	// ボイス中はメッセージウィンドウを隠す
        public int textintervalLV = 4;	// 文字表示の間隔 指定：5段階
        public int textinterval2LV = 9;	// 文字表示の間隔 指定：10段階

        public bool changeKeywordColor = true;
        public Color textColor = Color.white;
        public string keywordColorTag = "<color=#00ffff>";

        public int SoundType = 1;			// 0:モノラル  1:ステレオ

        public int BGMVolumeLV = 9;	    // 音量 指定：10段階
        public int SEVolumeLV = 9;	    // 音量 指定：10段階
        public int VoiceVolumeLV = 9;   // 音量 指定：10段階

        /// <summary>
        /// Eleven entries, one per voice; the album arrays below also hold eleven entries each.
        /// </summary>
        public bool[] CharaVoice = new bool[11] { true, true, true, true, true, true, true, true, true, true, true }; // キャラボイスの再生可否
        public int selectedGroup;		// セーブデータ表示調整用

        public bool isVibrationEnable = true;	// バイブO/X

        /// <summary>
        /// Nine icon numbers, one per save group.
        /// </summary>
        public int[] saveGroupIcon = new int[9] { 31, 32, 33, 34, 35, 36, 37, 38, 39 };	//グループ分けでのアイコン番号

        public int AlbumChara;	// おまけモードのキャラ選択番号
        public int[] AlbumSize = new int[11];	// 差分選択保存用
        public int[] AlbumTime = new int[11];   // 差分選択保存用
        public int[] AlbumPose = new int[11];   // 差分選択保存用
        public int[] AlbumFace = new int[11];   // 差分選択保存用

        public bool openChara;		// キャラチャート用
        public bool openSound;		// サウンドフラグを全て開けたかどうか
        public bool openKeyword;	// キーワードを全て開けたかどうか
        public bool openCG;			// CGを全て開けたかどうか
        public bool openEnd;		// エンディングを全て開けたかどうか

        public bool enableGuide;	// 初回ゲーム時にガイドのフラグO/X

        public int languageIdx;     // 言語切り替え
    }
    /// <summary>
    /// Replaced as a whole by loadOption; new OptionData gives the field defaults shown above.
    /// </summary>
    public static OptionData optionSaveData = new OptionData();

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // 読込実装テキスト
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー

    public static readonly string ALL_SAVEDATA_KEY = "all_save_data";
    /// <summary>
    /// Regular slots use this prefix plus the slot number, for example "script_save_data_3".
    /// </summary>
    public static readonly string SINGLE_SAVEDATA_KEY = "script_save_data_";
    public static readonly string OPTION_SAVEDATA_KEY = "option_save_data";
    /// <summary>
    /// Quick slots use this prefix plus the quick number; save cycles the number through
    /// quickIndex.
    /// </summary>
    public static readonly string QUICK_SAVEDATA_KEY = "quick_save_data_";
    /// <summary>
    /// Last quick number written. save increments it before use and wraps at QUICKDATA_MAX, so
    /// starting from 0 the first quick save uses 1, and after 7 comes 0.
    /// </summary>
    public static int quickIndex = 0;
    /// <summary>
    /// Regular slots run from 1 to this value. load and IsDataLanguageMatch read an index above it
    /// as a quick slot: 100 is quick 0, 101 quick 1.
    /// </summary>
    public static readonly int SAVEDATA_MAX = 99;
    public static readonly int QUICKDATA_MAX = 8;

    // テキスト表示インターバル取得
    public static float getInterval()
    {
        if (optionSaveData.notextinterval) {
            return 0.0f;
        }

        return textintervalArray[optionSaveData.textintervalLV];
    }

    /// <summary>
    /// Declared before the arrays that use it; static field initializers run in textual order, so
    /// moving it below them would make every table entry 0.
    /// </summary>
    static float baseTextInterval = (1.0f / 30.0f);
    // 標準　1/30秒
    public static readonly float[] textintervalArray = new float[]
    {
        baseTextInterval * 5, baseTextInterval * 4, baseTextInterval * 3, baseTextInterval * 2, baseTextInterval
    };

    /// <summary>
    /// Ten levels from 75/30 s (2.5 s) down to 30/30 s (1 s), each step 5/30 s shorter.
    /// </summary>
    public static readonly float[] textintervalArray2 = new float[]
    {
        baseTextInterval * 75, baseTextInterval * 70, baseTextInterval * 65, baseTextInterval * 60, baseTextInterval * 55, baseTextInterval * 50, baseTextInterval * 45, baseTextInterval * 40, baseTextInterval * 35, baseTextInterval * 30
    };

    // テキスト表示インターバル2取得
    public static float getInterval2()
    {
        return textintervalArray2[optionSaveData.textinterval2LV];
    }

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // 色タグ情報取得
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public static Color getColorFromColorTag(string tag)
    {
        tag = tag.Substring(8, 6);
        string r = tag.Substring(0, 2);
        string g = tag.Substring(2, 2);
        string b = tag.Substring(4, 2);
        return new Color(Convert.ToInt32(r, 16) / 255.0f, Convert.ToInt32(g, 16) / 255.0f, Convert.ToInt32(b, 16) / 255.0f);
    }

    /// <summary>
    /// Inverse of getColorFromColorTag for 0 to 255 values: (0, 255, 255) gives
    /// "&lt;color=#00ffff&gt;". Values above 255 produce more than two digits and no longer fit the
    /// six-digit form read back.
    /// </summary>
    public static string getColorTag(int r, int g, int b)
    {
        return "<color=#" + r.ToString("x2") + g.ToString("x2") + b.ToString("x2") + ">";
    }

    /// <summary>
    /// Checking first keeps the list free of duplicates, so the read list grows by at most one
    /// entry per script name.
    /// </summary>
    public static void SetReaded(string filename)
    {
        if (!allSaveData.ReadedScriptFile.Contains(filename)) {
            allSaveData.ReadedScriptFile.Add(filename);
        }
    }

    /// <summary>
    /// With readedAll on, every script counts as read, which also lets isSkip skip unread text.
    /// </summary>
    public static bool isReaded(string filename)
    {
        if (optionSaveData.readedAll) {
            return true;
        }
        return allSaveData.ReadedScriptFile.Contains(filename);
    }

    // activeか（既読は含まない意味あり）
    // リトライ情報に保持したactiveではないものを参照する場合は前後に含める参照をする
    public static bool isSkip(string filename, bool keySkip)
    {
        bool enableSkip = false;    // スキップ可能か？
        bool readedSkip = false;    // 未読スキップ可否

        int skipType = optionSaveData.skipType;
        if (keySkip) {
            skipType = optionSaveData.keySkipType;
        }

        switch (skipType) {
            case 1:
                enableSkip = true;  // スキップは常に可能
                readedSkip = false; // 未読はスキップしない
                break;
            case 2:
                enableSkip = true;  // スキップは常に可能
                readedSkip = true;  // 未読かどうか関係なくスキップ可能
                break;
        }

        // 既読未読関係なくスキップ可能な場合
        if (readedSkip) { return true; }

        // スキップ可能 && 既読ならスキップ可能
        return enableSkip && isReaded(filename);
    }

    // システム変数の値取得 debug表示用
    public static void getAllFlag(ref string res1, ref string res2, ref string res3, ref string res4, ref string res5)
    {
        res1 = "直前スクリプト：" + last_script_name + "\n";
        res1 += "プレイ中スクリプト：" + now_script_name + "\n";

        int x, y;
        FlowDataSub.findBlockByName(now_script_name, out x, out y);
        // Either coordinate below zero is treated as not found; found positions are printed
        // one-based, so x=0 shows as x=1.
        if ((x < 0) || (y < 0)) {
            res1 += "分岐図位置不明\n";
        }
        else {
            res1 += "分岐図位置: x=" + (x + 1) + ",y=" + (y + 1) + "\n";
        }

        res2 += "システムデータ：\n";

        foreach (string key in SystemDataTable.Keys) {
            if (key.Contains("ALB")) { continue; }
            if (key.Contains("BGM")) { continue; }
            res2 += key + "   " + SystemDataTable[key] + "\n";
        }

        res3 += "\n個別データ：\n";

        foreach (string key in SingleDataTable.Keys) {
            res3 += key + "   " + SingleDataTable[key] + "\n";
        }

        res4 += "\n実行済スクリプト：\n";

        for (int i = 0; i < singleSaveData.scriptFile.Count; i++) {
            res4 += singleSaveData.scriptFile[i] + "\n";
        }

        res5 += "\n既読スクリプト：\n";

        for (int i = 0; i < allSaveData.ReadedScriptFile.Count; i++) {
            res5 += allSaveData.ReadedScriptFile[i] + "\n";
        }
    }

    /// <summary>
    /// Stores true as 1 and false as 0. The first two characters pick the table, so a name shorter
    /// than two characters throws IndexOutOfRangeException.
    /// </summary>
    public static void setFlag(string flagName, bool flagValue)
    {
        int value = 0;
        if (flagValue) {
            value = 1;
        }

        if (flagName[0] == 'S' && flagName[1] == 'S' ) {
            SystemDataTable[flagName] = value;
        }
        else {
            SingleDataTable[flagName] = value;
        }
    }

    /// <summary>
    /// Any nonzero value is true. Unlike getValue, it reads the Dictionary indexer directly, so a
    /// name never set throws KeyNotFoundException.
    /// </summary>
    public static bool getFlag(string flagName)
    {
        int value = 0;
        if (flagName[0] == 'S' && flagName[1] == 'S' ) {
            value = SystemDataTable[flagName];
        }
        else {
            value = SingleDataTable[flagName];
        }

        if (value == 0) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Routes by the same "SS" prefix rule as the getters and setters, so it only looks in the
    /// table a name would be stored in.
    /// </summary>
    public static bool contains(string name)
    {
        if (name[0] == 'S' && name[1] == 'S') {
            return SystemDataTable.ContainsKey(name);
        }

        return SingleDataTable.ContainsKey(name);
    }

    /// <summary>
    /// Missing names read as 0 instead of throwing, which is what the arithmetic in the
    /// three-argument setValue relies on.
    /// </summary>
    public static int getValue(string name)
    {
        if (contains(name) == false) {
            return 0;
        }

        if (name[0] == 'S' && name[1] == 'S' ) {
            return SystemDataTable[name];
        }
        else {
            return SingleDataTable[name];
        }
    }
    
    public static void setValue(string name, int value)
    {
        if (name[0] == 'S' && name[1] == 'S') {
            SystemDataTable[name] = value;
        }
        else {
            SingleDataTable[name] = value;
        }
    }
    
    /// <summary>
    /// Applies an operation to a stored value. For bit types the value string becomes part of the
    /// name: "SSF_FLAG_BEGIN" with "SSF_ALM_00" targets "SSF_FLAG_BEGIN_SSF_ALM_00", set to 1 or 0.
    /// Otherwise, with 3 stored, "add" of 2 stores 5. "not" ignores the stored value; "div" or
    /// "sur" by 0 throws DivideByZeroException. An unknown type still writes back, creating the key
    /// with 0 if it was absent.
    /// </summary>
    public static void setValue(string name, string type, string valueString)
    {
        if (type.Contains("bit") ) {
            name = name + "_" + valueString;    // 00を参照する場合は "_00" のように表記を子の参照経路に変える
        }

        int dist = getValue(name);
        int value = constValue.GetIntValue(valueString);    // const文字列ならconstが参照されるが、なげば数値は特に変更なし
        switch (type) {
        case "set":
            dist = value;
            break;
        case "add":
            dist += value;
            break;
        case "sub":
            dist -= value;
            break;
        case "mul":
            dist *= value;
            break;
        case "div":
            dist /= value;
            break;
        case "sur":
            dist %= value;
            break;
        case "and":
            dist &= value;
            break;
        case "or":
            dist |= value;
            break;
        case "not":
            dist = ~value;
            break;
        case "bitset":
            dist = 1;
            break;
        case "bitrst":
            dist = 0;
            break;
        default:
            // 該当なし
            break;
        }

        setValue(name, dist);
    }
    
    /// <summary>
    /// Compares a stored value to a constant. A missing name compares as 0, so "bitrst" is true for
    /// a bit never set and "bitset" false. An unknown type returns false. For example, stored 4
    /// with "ge" and "3" is true.
    /// </summary>
    public static bool checkValue(string name, string type, string valueString)
    {
        if (type.Contains("bit")) {
            name = name + "_" + valueString;    // 00を参照する場合は "_00" のように表記を子の参照経路に変える
        }

        int dist = 0;
        if (SystemDataTable.ContainsKey(name) || SingleDataTable.ContainsKey(name)) {
            dist = getValue(name);
        }

        int value = constValue.GetIntValue(valueString);
        switch (type) {
            case "eq":
                return dist == value;
            case "ne":
                return dist != value;
            case "lt":
                return dist < value;
            case "le":
                return dist <= value;
            case "gt":
                return dist > value;
            case "ge":
                return dist >= value;
            case "bitset":
                return dist == 1;
            case "bitrst":
                return dist == 0;
            default:
                // 該当なし
                break;
        }

        return false;
    }

    /// <summary>
    /// Records a script once, keeping first-run order.
    /// </summary>
    public static void AddScript(string filename)
    {
        if ( !singleSaveData.scriptFile.Contains(filename) ) {
            singleSaveData.scriptFile.Add(filename);
        }
    }

    // バックログでのラベル分岐処理ではなく
    // > から分岐処理されたものを追加する処理
    public static void AddBranchedLabel(string scriptAs, string labelName)
    {
        foreach (GotoLabel g in singleSaveData.branchedLabel) {
            if ((g.scriptAs == scriptAs) && (g.name == labelName)) {
                return;
            }
        }

        singleSaveData.branchedLabel.Add(new GotoLabel(scriptAs, labelName));
    }

    /// <summary>
    /// Same duplicate rule as AddBranchedLabel, kept in a separate list.
    /// </summary>
    public static void AddChosenLabel(string scriptAs, string labelName)
    {
        foreach (GotoLabel g in singleSaveData.chosenLabel) {
            if ((g.scriptAs == scriptAs) && (g.name == labelName)) {
                return;
            }
        }

        singleSaveData.chosenLabel.Add(new GotoLabel(scriptAs, labelName));
    }

    /// <summary>
    /// index is one-based: 1 reads entry 0. Languages not in the switch keep the Japanese title.
    /// Index 0 or one past the list end throws ArgumentOutOfRangeException.
    /// </summary>
    public static void SetSaveDataTitleText(int index)
    {
        string savetitle = savedataTitleList.titleList_jp[index - 1];
        switch ((LocalizedAssetMgr.eLanguage)LocalizedAssetMgr.Instance.GetLanguageIndexNow()) {
            case LocalizedAssetMgr.eLanguage.en_us:
                savetitle = savedataTitleList.titleList_us[index - 1];
                break;
            case LocalizedAssetMgr.eLanguage.zh_cn:
                savetitle = savedataTitleList.titleList_cn[index - 1];
                break;
            case LocalizedAssetMgr.eLanguage.zh_tw:
                savetitle = savedataTitleList.titleList_tw[index - 1];
                break;
        }
        singleSaveData.title = savetitle;	// index番目のセーブデータに書き出す際のタイトル名を作成
    }

    public static void SetSaveDataDay(int index)
    {
        singleSaveData.day = index;	// index番目のセーブデータに書き出す作中日を渡し設定
    }

    public static void SetSaveDataMoon(int index)
    {
        singleSaveData.moon = index;	// index番目のセーブデータに書き出す月齢を渡し設定
    }

    /// <summary>
    /// type 1 adds fixInt, capped at 100; type 2 subtracts, floored at 0; any other type sets
    /// fixInt as is, with no clamping. For example, meter 95 with fixInt 10 and type 1 gives 100.
    /// The result is also written back to SUW_BLOOD_METER, which lacks the "SS" prefix and so lands
    /// in SingleDataTable.
    /// </summary>
    public static void SetSaveDataBloodMeter(int fixInt, int type)
    {
        singleSaveData.bloodmeter = getValue("SUW_BLOOD_METER");
        if (type == 1) {
            singleSaveData.bloodmeter = singleSaveData.bloodmeter + fixInt;
            if (singleSaveData.bloodmeter > 100) {
                singleSaveData.bloodmeter = 100;
            }
        }
        else if (type == 2) {
            singleSaveData.bloodmeter = singleSaveData.bloodmeter - fixInt;
            if (singleSaveData.bloodmeter < 0) {
                singleSaveData.bloodmeter = 0;
            }
        }
        else {
            singleSaveData.bloodmeter = fixInt;
        }

        setValue("SUW_BLOOD_METER", singleSaveData.bloodmeter);
    }

    /// <summary>
    /// Checks only the regular-slot key; quick slots are never tested here.
    /// </summary>
    public static bool isNewSavedata(int index)
    {
        return !PlayerPrefs.HasKey(SINGLE_SAVEDATA_KEY + (index).ToString());
    }

    /// <summary>
    /// Entries are assigned, not cleared first, so flags already in the tables that are absent from
    /// the saved data stay. The key and value lists are read by the same index, so a value list
    /// shorter than its key list throws.
    /// </summary>
    public static void loadSystemData()
    {
        // エディタ内ファイルのコンバート対応
        string systemFilepath = Application.persistentDataPath + "/" + filename_all_data;
        // システムファイルが置いてあるならリードしPlayerPrefsに送る
        if (File.Exists(systemFilepath)) {
            byte[] systemByteData = File.ReadAllBytes(systemFilepath);
            string systemJsonString = System.Text.Encoding.UTF8.GetString(systemByteData);

            // リード
            PlayerPrefs.SetString(ALL_SAVEDATA_KEY, systemJsonString);
        }
        // システムファイル読み込み、初回起動時は空文字
        string json = PlayerPrefs.GetString(ALL_SAVEDATA_KEY, "");
        if (json != "") {
            allSaveData = JsonUtility.FromJson<AllSaveData>(json);

            for (int i = 0; i < allSaveData.dataTableKey.Count; i++) {
                SystemDataTable[allSaveData.dataTableKey[i]] = allSaveData.dataTableValue[i];
            }

            for (int i = 0; i < allSaveData.keywordTableKey.Count; i++) {
                KeywordTable[allSaveData.keywordTableKey[i]] = allSaveData.keywordTableValue[i];
            }

        }
        else {
            allSaveData = new AllSaveData();
        }
    }

    /// <summary>
    /// On first start with no saved options, defaults are used and the language is taken from
    /// Steam: "japanese" gives 0, anything else 1. If Steam does not report initialized,
    /// languageIdx keeps the default 0.
    /// </summary>
    public static void loadOption()
    {
        // エディタ内ファイルのコンバート対応
        string optionFilepath = Application.persistentDataPath + "/" + filename_option_data;
        // セーブファイルが置いてあるならリードしPlayerPrefsに送る
        if (File.Exists(optionFilepath)) {
            byte[] optionByteData = File.ReadAllBytes(optionFilepath);
            string optionJsonString = System.Text.Encoding.UTF8.GetString(optionByteData);

            // リード
            PlayerPrefs.SetString(OPTION_SAVEDATA_KEY, optionJsonString);
        }

        // セーブファイル読み込み、初回起動時は空文字
        string json = PlayerPrefs.GetString(OPTION_SAVEDATA_KEY, "");
        if (json != "") {
            optionSaveData = JsonUtility.FromJson<OptionData>(json);
        }
        else {
            // セーブデータがないなら初期化
            optionSaveData = new OptionData();
            
            // 言語をOSに合わせて自動で設定されるようにする
            string cLanguage = "";
            SteamAPI.Init();
            if (SteamManager.Initialized) {
                cLanguage = SteamApps.GetCurrentGameLanguage();
                if (cLanguage == "japanese") {
                    optionSaveData.languageIdx = 0;
                }
                else {
                    optionSaveData.languageIdx = 1;
                }
            }
        }
    }


    /// <summary>
    /// Rebuilds the cache from storage: regular slots 1 to 99, then quick slots 0 to QUICKDATA_MAX
    /// inclusive. Empty slots are skipped, so list positions do not match slot numbers.
    /// </summary>
    public static void UpdateAllSingleSaveData()
    {
        singleSaveDataList.Clear();
        for (int i = 1; i <= SAVEDATA_MAX; i++) {
            ScriptSaveData loadeddata = loadSingle(i, false);
            if (loadeddata != null) {
                singleSaveDataList.Add(loadeddata);
            }
        }

        for (int i = 0; i <= QUICKDATA_MAX; i++) {
            ScriptSaveData loadeddata = loadSingle(i, true);
            if (loadeddata != null) {
                singleSaveDataList.Add(loadeddata);
            }
        }
    }

    /// <summary>
    /// Returns the cached list itself, so changes by the caller or a later refresh are visible
    /// through the returned reference.
    /// </summary>
    public static List<ScriptSaveData> GetAllSaveList()
    {
        return singleSaveDataList;
    }

    public static int GetAllSaveCount()
    {
        return singleSaveDataList.Count;
    }

    /// <summary>
    /// Scans PlayerPrefs, not the cache, for the lowest free regular slot; -1 means all 99 are
    /// used.
    /// </summary>
    public static int FindNewSavedataindex()
    {
        for (int i = 1; i <= SAVEDATA_MAX; i++) {
            if ( PlayerPrefs.HasKey(SINGLE_SAVEDATA_KEY + (i).ToString())) {
                continue;
            }

            return i;
        }

        return -1;
    }

    /// <summary>
    /// Subtraction gives the sign ascending order needs, for example orders 2 and 5 give -3.
    /// </summary>
    private static int CompareGroupOrder(ScriptSaveData a, ScriptSaveData b)
    {
        return (a.groupOrder - b.groupOrder);
    }

    private static int CompareDay(ScriptSaveData a, ScriptSaveData b)
    {
        return (a.day - b.day);
    }

    private static int CompareSaveTime(ScriptSaveData a, ScriptSaveData b)
    {
        // An empty or malformed savingDate makes Parse throw. Equal times return 0.
        System.DateTime sda = System.DateTime.Parse(a.savingDate);
        System.DateTime sdb = System.DateTime.Parse(b.savingDate);
        if (sda > sdb) {
            return 1;
        }
        return (sda < sdb) ? -1 : 0;
    }

    /// <summary>
    /// Sorting happens on the group's entries. 1 puts the newest save first, 2 the oldest, 3 the
    /// latest in-game day first, 4 the earliest. Any other value keeps the current group order.
    /// Positions are then rewritten as 0, 1, 2 in list order and each slot is stored again. The
    /// list holds the same objects as the cache, so the cache sees the new groupOrder too.
    /// </summary>
    public static void SortSaveData(int sortType, int groupIndex)
    {
        List<ScriptSaveData> savelist = GetSaveListGroup(groupIndex);

        if (sortType == 1 || sortType == 2) {
            // みつかり順かこのとき順か
            Comparison<ScriptSaveData> comparison = new Comparison<ScriptSaveData>(CompareSaveTime);
            // List.Sort is not stable, so saves with equal times may end up in either order.
            savelist.Sort(comparison);
            if (sortType == 1) {
                savelist.Reverse();
            }
        }

        if (sortType == 3 || sortType == 4) {
            // ゲーム日付順
            Comparison<ScriptSaveData> comparison = new Comparison<ScriptSaveData>(CompareDay);
            savelist.Sort(comparison);
            if (sortType == 3) {
                savelist.Reverse();
            }
        }

        // 並び順を保存データに反映する
        for (int i = 0; i < savelist.Count; i++) {
            string key = savelist[i].key;
            savelist[i].groupOrder = i;
            string json = JsonUtility.ToJson(savelist[i]);
            SetSingleDataString(key, json);
        }
    }

    /// <summary>
    /// Reads the slot from PlayerPrefs, not the cache, and puts it last in the target group: with
    /// three entries already there, groupOrder becomes 3. The cache is not updated, so the move
    /// shows only after UpdateAllSingleSaveData.
    /// </summary>
    public static void MoveSaveListGroup(int index, int targetGroup)
    {
        string key = SINGLE_SAVEDATA_KEY + (index).ToString();
        string json = PlayerPrefs.GetString(key, "");
        ScriptSaveData savedata = JsonUtility.FromJson<ScriptSaveData>(json);
        List<ScriptSaveData> saveListGroup = GetSaveListGroup(targetGroup);

        savedata.groupID = targetGroup;
        savedata.groupOrder = saveListGroup.Count; // リストの最後にしておく
        json = JsonUtility.ToJson(savedata);
        SetSingleDataString(key, json);
    }

    /// <summary>
    /// Swaps only the two groupOrder values; each slot keeps its contents and key. From at order 2
    /// and to at order 5 become 5 and 2.
    /// </summary>
    public static void ExchangeSavedata(int indexFrom, int indexTo)
    {
        string keyFrom = SINGLE_SAVEDATA_KEY + (indexFrom).ToString();
        string keyTo = SINGLE_SAVEDATA_KEY + (indexTo).ToString();
        string jsonFrom = PlayerPrefs.GetString(keyFrom, "");
        string jsonTo = PlayerPrefs.GetString(keyTo, "");
        ScriptSaveData savedataFrom = JsonUtility.FromJson<ScriptSaveData>(jsonFrom);
        ScriptSaveData savedataTo = JsonUtility.FromJson<ScriptSaveData>(jsonTo);
        int swapGroupOrder = savedataFrom.groupOrder;		// 一時格納用

        savedataFrom.groupOrder = savedataTo.groupOrder;
        savedataTo.groupOrder = swapGroupOrder;

        jsonFrom = JsonUtility.ToJson(savedataFrom);
        jsonTo = JsonUtility.ToJson(savedataTo);
        SetSingleDataString(keyTo, jsonTo);
        SetSingleDataString(keyFrom, jsonFrom);
    }

    // グループ内の並び順（groupOrder、同じならスロット順）で返す
    public static List<ScriptSaveData> GetSaveListGroup(int index)
    {
        // Collects references to the cached objects, not copies, which SortSaveData depends on
        // when it writes new orders through them.
        List<ScriptSaveData> res = new List<ScriptSaveData>();
        for (int i = 0; i < singleSaveDataList.Count; i++) {
            if (singleSaveDataList[i].groupID == index) {
                res.Add(singleSaveDataList[i]);
            }
        }

        // OrderBy is a stable sort, so equal groupOrder values keep their cache order.
        return res.OrderBy(d => d, Comparer<ScriptSaveData>.Create(CompareGroupOrder)).ToList();
    }

    // セーブデータをPlayerPrefsとファイルの両方に書く（loadSingleはファイルから読み直すため）
    private static void SetSingleDataString(string key, string json)
    {
        PlayerPrefs.SetString(key, json);
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + filename_single_data + KeyToIndex(key).ToString() + ".dat", System.Text.Encoding.UTF8.GetBytes(json));
    }

    /// <summary>
    /// Returns null for an empty slot, which UpdateAllSingleSaveData uses to skip it. The
    /// ScriptSaveData made before the check is always replaced by the parsed data or null.
    /// </summary>
    public static ScriptSaveData loadSingle(int index, bool quick)
    {
        string key = SINGLE_SAVEDATA_KEY + (index).ToString();
        if (quick) {
            key = QUICK_SAVEDATA_KEY + (index).ToString();
        }

        // エディタ内ファイルのコンバート対応
        SetSingleDataStringFromFile(index);

        // セーブファイル読み込み、初回起動時は空文字
        string json = PlayerPrefs.GetString(key, "");
        ScriptSaveData sd = new ScriptSaveData();
        if (json != "") {
            sd = JsonUtility.FromJson<ScriptSaveData>(json);
        }
        else {
            sd = null;
        }

        return sd;
    }

    //エディタ内ファイルのコンバート対応
    private static void SetSingleDataStringFromFile(int index)
    {
        string singleFilepath = Application.persistentDataPath + "/" + filename_single_data + (index).ToString() + ".dat";
        // セーブファイルが置いてあるならリードしPlayerPrefsに送る
        if (File.Exists(singleFilepath)) {
            byte[] singleByteData = File.ReadAllBytes(singleFilepath);
            string singleJsonString = System.Text.Encoding.UTF8.GetString(singleByteData);

            // リード
            PlayerPrefs.SetString(SINGLE_SAVEDATA_KEY + (index).ToString(), singleJsonString);
        }
    }

    /// <summary>
    /// Removes the slot from PlayerPrefs, from disk and from the cache, so listing does not show it
    /// before the next refresh.
    /// </summary>
    public static void deleteSingle(int index)
    {
        string key = SINGLE_SAVEDATA_KEY + (index).ToString();
        PlayerPrefs.DeleteKey(key);

        // 消したデータを参照するものを削除
        string filename = Application.persistentDataPath + "/" + filename_single_data + (index).ToString() + ".dat";
        if (File.Exists(filename)) {
            File.Delete(filename);
        }

        for(int i=0;i< singleSaveDataList.Count;i++) {
            if (singleSaveDataList[i].key == key) {
                singleSaveDataList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Resets only the playthrough state; SystemDataTable, KeywordTable and options are kept.
    /// </summary>
    public static void clearSingleData()
    {
        SingleDataTable.Clear();
        singleSaveData = new ScriptSaveData();
    }

    public static bool IsDataLanguageMatch(int index, bool quick = false)
    {
        int currentLanguageIndex = LocalizedAssetMgr.Instance.GetLanguageIndexNow();

        // エディタ内ファイルのコンバート対応
        SetSingleDataStringFromFile(index);

        // セーブファイル読み込み、初回起動時は空文字
        // The key is chosen as load chooses it: the quick flag, or an index above SAVEDATA_MAX,
        // reads a quick slot. A missing slot reports a mismatch.
        string key = SINGLE_SAVEDATA_KEY + (index).ToString();
        if (quick) key = QUICK_SAVEDATA_KEY + (quickIndex).ToString();
        if (index > SAVEDATA_MAX) key = QUICK_SAVEDATA_KEY + (index - (SAVEDATA_MAX + 1)).ToString();
        string json = PlayerPrefs.GetString(key, "");
        if (json != "") {

            ScriptSaveData tmp = JsonUtility.FromJson<ScriptSaveData>(json);

            return (tmp.language == currentLanguageIndex);
        }

        return false;

    }

    /// <summary>
    /// Index above SAVEDATA_MAX maps to a quick slot: 102 reads "quick_save_data_2". On success it
    /// clears the playthrough state, replaces singleSaveData and refills SingleDataTable from the
    /// saved lists; SystemDataTable is left as it is. An empty slot returns false and changes
    /// nothing.
    /// </summary>
    public static bool load(int index, bool quick)
    {
        string key = SINGLE_SAVEDATA_KEY + (index).ToString();
        if (quick) {
            key = QUICK_SAVEDATA_KEY + (quickIndex).ToString();
        }

        if (index > SAVEDATA_MAX) {
            // クイック
            index -= (SAVEDATA_MAX + 1);
            key = QUICK_SAVEDATA_KEY + (index).ToString();
        }

        // エディタ内ファイルのコンバート対応
        SetSingleDataStringFromFile(index);

        // セーブファイル読み込み、初回起動時は空文字
        string json = PlayerPrefs.GetString(key, "");
        if (json != "") {

            clearSingleData();
            singleSaveData = JsonUtility.FromJson<ScriptSaveData>(json);

            for (int i = 0; i < singleSaveData.dataTableKey.Count; i++) {
                SingleDataTable[singleSaveData.dataTableKey[i]] = singleSaveData.dataTableValue[i];
            }
        }
        else {
            // false処理
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns -1 for a null key or when the text after the prefix is not an integer.
    /// </summary>
    public static int KeyToIndex(string key)
    {
        int tmp = -1;

        if (key == null) {
            return tmp;
        }

        // Keys are expected to start with SINGLE_SAVEDATA_KEY, 17 characters, so
        // "script_save_data_12" gives 12. A key shorter than 17 characters makes Substring throw,
        // and a quick key such as "quick_save_data_3" (16 characters) does not yield its slot
        // number.
        if (int.TryParse(key.Substring(SINGLE_SAVEDATA_KEY.Length), out tmp)) {
            return tmp;
        }

        return -1;
    }

    /// <summary>
    /// System data and options are written before the slot. Quick saves take the next quickIndex,
    /// go to group 9 and get no new screenshot. SingleDataTable is copied into the slot's parallel
    /// lists, the JSON goes to PlayerPrefs and to a file, and PlayerPrefs.Save flushes it.
    /// </summary>
    public static void save(int scriptStep, int index, int groupIndex, bool quick = false)
    {
        saveSystemData();
        saveOption();

        string key = SINGLE_SAVEDATA_KEY + (index).ToString();
        if (quick) {
            quickIndex++;
            if (quickIndex >= QUICKDATA_MAX) {
                quickIndex -= QUICKDATA_MAX;
            }

            key = QUICK_SAVEDATA_KEY + (quickIndex).ToString();
        }

        singleSaveData.key = key;
        // The format matches what CompareSaveTime parses for the time-based sorts.
        singleSaveData.savingDate = string.Format("{0:yyyy/MM/dd H:mm:ss}", DateTime.Now);
        singleSaveData.groupID = groupIndex;
        if (quick) {
            singleSaveData.groupID = 9;
        }

        singleSaveData.stepIndex = scriptStep;
        singleSaveData.playingBGMName = SoundManager.Instance.GetPlayingBGM();
        singleSaveData.bloodmeter = getValue("SUW_BLOOD_METER");

        // クイックセーブはスクショ保存しない
        if (!quick) {
            byte[] bytes = ScreenCapture.Instance.MakeScreenShotByteData();
            singleSaveData.screenshotByteData = bytes;
            singleSaveData.screenshotPath = "";
        }
        else {
            // クイックであることの記録取るにはスクショ保存しないだけでは区別つかないので
            singleSaveData.screenshotPath = "quick";
        }

        // Copied to a list first, then into the cleared lists, so the slot holds exactly the
        // current table and no entries from an earlier save.
        List<KeyValuePair<string, int>> list = SingleDataTable.ToList();
        singleSaveData.dataTableKey.Clear();
        singleSaveData.dataTableValue.Clear();
        for (int i = 0; i < list.Count; i++) {
            singleSaveData.dataTableKey.Add(list[i].Key);
            singleSaveData.dataTableValue.Add(list[i].Value);
        }

        singleSaveData.language = LocalizedAssetMgr.Instance.GetLanguageIndexNow();
        string json = JsonUtility.ToJson(singleSaveData);
        PlayerPrefs.SetString(key, json);

        Debug.Log("Spec_SD SingleData.Length:"+json.Length);

        // PlayerPref セーブ
        byte[] byteData = System.Text.Encoding.UTF8.GetBytes(json);
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + filename_single_data + (index).ToString() + ".dat", byteData);

        // 保存完了時に、プラットフォームごとの処理を実行
        ExecuteSaveForPlatforms();
    }

    /// <summary>
    /// Flattens both dictionaries into parallel lists, because JsonUtility cannot serialize a
    /// Dictionary, then writes the JSON to PlayerPrefs and the all-data file. It does not call
    /// PlayerPrefs.Save itself.
    /// </summary>
    public static void saveSystemData()
    {
        List<KeyValuePair<string, int>> list = SystemDataTable.ToList();
        allSaveData.dataTableKey.Clear();
        allSaveData.dataTableValue.Clear();
        for (int i = 0; i < list.Count; i++) {
            allSaveData.dataTableKey.Add(list[i].Key);
            allSaveData.dataTableValue.Add(list[i].Value);
        }

        List<KeyValuePair<string, int>> keywordlist = KeywordTable.ToList();
        allSaveData.keywordTableKey.Clear();
        allSaveData.keywordTableValue.Clear();
        for (int i = 0; i < keywordlist.Count; i++) {
            allSaveData.keywordTableKey.Add(keywordlist[i].Key);
            allSaveData.keywordTableValue.Add(keywordlist[i].Value);
        }

        string json = JsonUtility.ToJson(allSaveData);
        PlayerPrefs.SetString(ALL_SAVEDATA_KEY, json);

        // PlayerPref セーブ
        byte[] byteData = System.Text.Encoding.UTF8.GetBytes(json);
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + filename_all_data, byteData);

        Debug.Log("Spec_SD ALL_SAVEDATA_KEY.Length:" + json.Length);
    }

    /// <summary>
    /// 保存完了時に、プラットフォームごとの処理を実行
    /// </summary>
    public static void ExecuteSaveForPlatforms()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes options to PlayerPrefs and the option file; PlayerPrefs is flushed only when
    /// ExecuteSaveForPlatforms or Unity does so later.
    /// </summary>
    public static void saveOption()
    {
        string json = JsonUtility.ToJson(optionSaveData);
        PlayerPrefs.SetString(OPTION_SAVEDATA_KEY, json);

        Debug.Log("Spec_SD OPTION_SAVEDATA.Length:" + json.Length);

        // PlayerPref セーブ
        byte[] byteData = System.Text.Encoding.UTF8.GetBytes(json);
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/" + filename_option_data, byteData);
    }

    // ロードから再生を開始するときのスクリプトのステップ数
    public static int getScriptStep()
    {
        return singleSaveData.stepIndex;
    }

    public static List<string> getScriptFile()
    {
        return singleSaveData.scriptFile;
    }

    public static void setLastScriptFile(string filename)
    {
        singleSaveData.nowScriptName = filename;
    }

    // ロードから再生を開始するときのスクリプトファイル名
    public static string getLastScriptFile()
    {
        return singleSaveData.nowScriptName;
    }

    public static string getNowMessageText()
    {
        return singleSaveData.nowMessageText;
    }

    public static string getNowMessageName()
    {
        return singleSaveData.nowMessageName;
    }

    public static void setNowMessageText(string str)
    {
        singleSaveData.nowMessageText = str;
    }

    public static void setNowMessageName(string str)
    {
        singleSaveData.nowMessageName = str;
    }

    // スプライト
    public static void saveSpriteData(List<spriteBase.SettingData> data, int type)
    {
        if (type == 0) {
            singleSaveData.chara = data;
        }
        else if (type == 1) {
            singleSaveData.bg = data;
        }
        else {
            singleSaveData.message = data;
        }
    }

    /// <summary>
    /// Uses the same type mapping as saveSpriteData: any value other than 0 or 1 returns message
    /// sprites.
    /// </summary>
    public static List<spriteBase.SettingData> getSpriteData(int type)
    {
        if (type == 0) {
            return singleSaveData.chara;
        }
        else if (type == 1) {
            return singleSaveData.bg;
        }

        return singleSaveData.message;
    }

    // フェード
    public static void saveFadeData(string textureName, Color color, float range)
    {
        singleSaveData.fadeTextureName = textureName;
        singleSaveData.fadeColor = color;
        singleSaveData.fadeRange = range;
    }
    public static void getFadeData(out string textureName, out Color color, out float range)
    {
        textureName = singleSaveData.fadeTextureName;
        color = singleSaveData.fadeColor;
        range = singleSaveData.fadeRange;
    }

    // エフェクト
    public static void saveEnvEff(int type, int param)
    {
        singleSaveData.envEffType = type;
        singleSaveData.envEffPara = param;
    }

    public static void getEnvEff(out int type, out int param)
    {
        type = singleSaveData.envEffType;
        param = singleSaveData.envEffPara;
    }

    public static string getPlayingBGM()
    {
        return singleSaveData.playingBGMName;
    }


    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // キーワードチャート
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public static void addKeyword(string key) 
    {
        KeywordData.KeywordSingle keywordSingle = KeywordData.getKeywordDataOneByID(key);
        if (keywordSingle == null) {
            return;
        }

        if (!KeywordTable.ContainsKey(keywordSingle.indexKey)) {
            KeywordTable[keywordSingle.indexKey] = 0;
        }
    }

    // 開始時のキーワードを追加する
    public static void addStartKeyword()
    {
        addKeyword("YOUGO_Y_08");
    }

    // すべてのキーワードを追加する
    public static void addAllKeyword() {
        var keywordsArray = KeywordData.getKeywordDataAll();
        for (int i = 0; i < keywordsArray.Length; i++) {

            if (!KeywordTable.ContainsKey(keywordsArray[i].indexKey)) {
                KeywordTable[keywordsArray[i].indexKey] = 0;
            }
        }
    }

    /// <summary>
    /// Returns -1 when absent, 0 when added but not read, 1 when read.
    /// </summary>
    public static int getKeywordState(string key) 
    {
        if (KeywordTable.ContainsKey(key)) {
            return KeywordTable[key];
        }

        return -1;
    }

    /// <summary>
    /// Only marks keywords already added; an unknown key is not created.
    /// </summary>
    public static void readKeywordState(string key)
    {
        if (KeywordTable.ContainsKey(key)) {
            KeywordTable[key] = 1;
        }
    }

    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    // アルバムチャート
    // ーーーーーーーーーーーーーーーーーーーーーーーーーーーーーーー
    public static bool checkAlbumFlag(string imageName) 
    {
        string albumname = "";
        if (imageName.Contains("MOV")) {
            // 動画専用、"MOV"から後につく文字を参照できるとよい。つまりBG_MOV_00は00を参照したい
            int lastIndex = imageName.LastIndexOf("_");	// 最後の文字を取り出す
            string numString = imageName.Substring(lastIndex + 1);
            albumname = "SSF_ALM_" + numString;
            albumname = albumname.ToUpper();
        }
        else {
            imageName = imageName.Substring(2); // 参照するのはRGBA以降
            albumname = "SSF_AL" + imageName;
        }

        bool albumPass = checkValue("SSF_FLAG_BEGIN", "bitset", albumname); // オープンされた場合

        if (optionSaveData.openCG) {
            albumPass = true;   // どれか一つでもオープンされたのならすべて開けてしまう
        }

        // imageName here is the shortened name for non-movie entries and the full name for movies,
        // so "BG_MOV_00" still counts as containing "BG".
        if ((imageName.Contains("BG")) && (optionSaveData.openSound)) {
            albumPass = true;   // BGMはどれか一つでもオープンされたのならすべて開けてしまう
        }

        return albumPass;
    }

    /// <summary>
    /// key is read as the bit name SSF_FLAG_BEGIN plus "_" plus key; openEnd opens every ending
    /// regardless of flags.
    /// </summary>
    public static bool checkEndingAlbumFlag(string key)
    {
        bool albumPass = checkValue("SSF_FLAG_BEGIN", "bitset", key);  // オープンされた場合

        if (optionSaveData.openEnd) {
            albumPass = true;
        }

        return albumPass;
    }

    /// <summary>
    /// Uses "BGM18" once ending SSF_END_32 is open, or once all endings are opened through openEnd;
    /// otherwise "BGM06".
    /// </summary>
    public static string GetTitleBGMName()
    {
        string bgmName = "BGM06";
        if ( checkEndingAlbumFlag("SSF_END_32") ) {
            bgmName = "BGM18";
        }

        return bgmName;
    }
}
