/*
 * Shows one modal message box in three layouts (yes/no, OK, and a timed notice with no buttons)
 * and holds the localized message texts as static fields. An open call sizes the background from
 * the message's line count and longest line, raises the static inputEvent.stopUpdate flag and
 * cancels any pending close. Update reads key events after a 0.1 s delay and routes them to
 * clickYes or clickNo. Those run the stored callback and then start RecoverInputUpdate, which
 * hides the box, clears stopUpdate and, for the timed notice only, calls the close callback.
 * ReloadLocalizedMsg rewrites the text fields whenever the language index changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance serves every layout, so opening a new dialog replaces the callbacks and text of the
/// one on screen. Whether a dialog is open is judged only by root being active.
/// </summary>
public class MessageDialog : SingletonMonoBehaviour<MessageDialog> {
    public enum TYPE{
        OkOnly,
        YesNo
    }

    /// <summary>
    /// Parent of the whole dialog. Its activeSelf is the open/closed state read by isOpened, Update
    /// and the click handlers.
    /// </summary>
    public GameObject root;
    /// <summary>
    /// Background whose Image rect size is set per message by SetBgSizeAuto.
    /// </summary>
    public GameObject bg;
    /// <summary>
    /// Container of the two-button group; its ButtonGroup index 0 is treated as yes and any other
    /// index as no.
    /// </summary>
    public GameObject yesno;
    public GameObject ok;
    /// <summary>
    /// Holds the Text component that shows the message; its alignment and local position depend on
    /// the layout.
    /// </summary>
    public GameObject TextObject;

    /// <summary>
    /// The pending close coroutine, or null when no close is scheduled. At most one is kept, and
    /// each open call stops it so that an older close cannot hide the new dialog.
    /// </summary>
    private Coroutine closeCor = null;
    /// <summary>
    /// Run on confirm; in the OK layout it also holds the OK callback, so Enter and Esc both reach
    /// it.
    /// </summary>
    private System.Action callbackYes;
    /// <summary>
    /// Run on cancel in the yes/no layout only; null in the other layouts, in which case clickNo
    /// just closes.
    /// </summary>
    private System.Action callbackNo;
    /// <summary>
    /// Set only by OpenPushDialog and invoked after RecoverInputUpdate has hidden the dialog.
    /// </summary>
    private System.Action callbackClose;

//メッセージ文字列
    public static string NEW_SAVEDATA_TEXT = "新規作成";
    /// <summary>
    /// These fields are mutable statics, not constants: the ReloadMsg_ methods overwrite them, so
    /// readers get the text of the last loaded language, and these initial values apply until a
    /// reload replaces them.
    /// </summary>
    public static string SORT_MESSAGE      = "データのソートを行います。\nよろしいですか？";
    public static string SORT_OK_MESSAGE = "データをソートしました。";
    public static string DELETE_MESSAGE      = "選択中のセーブデータを削除します。\nよろしいですか？";
    public static string CLEAR_ALL_MESSAGE = "全てのセーブデータとオプションを削除します。\nよろしいですか？";
    public static string DELETE_OK_MESSAGE = "テータを削除しました。";
    public static string MOVE_OK_MESSAGE = "データを移動しました。";
    public static string BACK_TO_TITLE_MESSAGE = "タイトル画面に戻りますか？";
    public static string SAVE_DIALOG_INFO_TEXT      = "セーブするファイルを選んでください";
    public static string LOAD_DIALOG_INFO_TEXT      = "ロードするファイルを選んでください";
    public static string SEIRI_DIALOG_INFO_TEXT = "移動/削除するデータを選んでください";
    public static string KEYWORD_DIALOG_INFO_TEXT1 = "調べたい行を選んでください";
    public static string KEYWORD_DIALOG_INFO_TEXT2 = "調べたい単語を選んでください";
    public static string NON_SAVEDATA_MESSAGE = "セーブデータがありません";
    public static string SAVE_CHECK_MESSAGE = "セーブデータを上書きします。\nよろしいですか？";
    public static string LOAD_CHECK_MESSAGE = "データをロードします。よろしいですか？\n（現在プレイ中のデータは破棄されます）";
    public static string SAVE_FINISH_MESSAGE  = "データのセーブが終了しました。";
    public static string LOAD_FINISH_MESSAGE  = "データのロードが終了しました。";
    public static string QSAVE_FINISH_MESSAGE = "クイックセーブしました。"; 
    public static string QLOAD_FINISH_MESSAGE  = "クイックロードしました。";

    public static string OPTION_TEXT_DEFAULT_MESSAGE = "テキストオプションを初期設定に戻します。\nよろしいですか？";
    public static string OPTION_SOUND_DEFAULT_MESSAGE = "サウンドオプションを初期設定に戻します。\nよろしいですか？";
    public static string OPTION_CONTROL_DEFAULT_MESSAGE = "コントローラオプションを初期設定に戻します。\nよろしいですか？";
    /// <summary>
    /// The embedded \n breaks decide both the dialog's line count and its widest line in
    /// SetBgSizeAuto, so rewording a message or moving a break also resizes the box.
    /// </summary>
    public static string HIDEOPEN_WARNING_MESSAGE_LV2 = "全ての文章を既読にして分岐図を完成させます。\n一度設定すると元にもどせませんがよろしい\nですか。";
    public static string HIDEOPEN_WARNING_MESSAGE_LV3 = "アルバムに全ての立ちキャラクターを登録し\n閲覧可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
    public static string HIDEOPEN_WARNING_MESSAGE_LV4 = "アルバムに全ての背景CGと音楽を登録\nし閲覧/試聴可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
    public static string HIDEOPEN_WARNING_MESSAGE_LV5 = "用語辞典に全ての単語を登録します。\n一度設定すると元にもどせませんがよろしい\nですか。";
    public static string HIDEOPEN_WARNING_MESSAGE_LV6 = "アルバムに全てのイベントCGを登録し\n閲覧可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
    public static string HIDEOPEN_WARNING_MESSAGE_LV7 = "結末一覧に全ての結末を登録し選択\n可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
    public static string HIDEOPEN_WARNING_MESSAGE_OPENED = "すでに設定されています。\nこの項目はOFFにできません。";

    public static string HIDEOPEN_WARNING_MESSAGE_NONE = "結末に到達するまで使用できません。\n\n「ネタバレ」の詳細は「用語辞典」を\nご覧下さい。";

    public static string HIDEOPEN_INFO_MESSAGE_LV1 = "分岐図の未読部分を半透明表示します";
    public static string HIDEOPEN_INFO_MESSAGE_LV2 = "分岐図/本文を全て既読にします";
    public static string HIDEOPEN_INFO_MESSAGE_LV3 = "アルバムに全てのキャラクターを登録します";
    public static string HIDEOPEN_INFO_MESSAGE_LV4 = "アルバムに全ての背景と音楽を登録します";
    public static string HIDEOPEN_INFO_MESSAGE_LV5 = "用語辞典に全ての単語を登録します";
    public static string HIDEOPEN_INFO_MESSAGE_LV6 = "アルバムに全てのイベントCGを登録します";
    public static string HIDEOPEN_INFO_MESSAGE_LV7 = "結末一覧に全ての結末を登録します";

    public static string OPTION_INFO_MESSAGE = "";
    public static string TEXT_INFO_MESSAGE = "文章の表示設定を行います";
    public static string SOUND_INFO_MESSAGE = "サウンドの設定を行います";
    public static string CONTROL_INFO_MESSAGE = "コントローラの設定を行います";
    public static string HIDE_INFO_MESSAGE = "隠し要素の設定を行います";

    public static string TEXT_OPTION_INFO_MESSAGE1 = "テキストの表示速度の設定をします";
    public static string TEXT_OPTION_INFO_MESSAGE2 = "テキストスキップの設定をします";
    public static string TEXT_OPTION_INFO_MESSAGE3 = "テキスト自動スキップの設定をします";
    public static string TEXT_OPTION_INFO_MESSAGE4 = "テキスト自動送りの設定をします";
    public static string TEXT_OPTION_INFO_MESSAGE5 = "用語辞典単語の色変えのあり／なしを設定します";
    public static string SOUND_OPTION_INFO_MESSAGE1 = "サウンドの出力形式を設定します";
    public static string SOUND_OPTION_INFO_MESSAGE2 = "音声（ボイス）の音量を設定します";
    public static string SOUND_OPTION_INFO_MESSAGE3 = "音楽（BGM）の音量を設定します";
    public static string SOUND_OPTION_INFO_MESSAGE4 = "キャラクター音声の大きさを設定します";
    public static string SOUND_OPTION_INFO_MESSAGE5 = "効果音（SE）の音量を設定します";
    public static string SOUND_OPTION2_INFO_MESSAGE1 = "音声（ボイス）のあり／なしを設定します";
    public static string SOUND_OPTION2_INFO_MESSAGE2 = "システム音声のキャラクターを設定します";
    public static string SHOCK_OPTION_INFO_MESSAGE1 = "コントローラの振動のあり／なしを設定します";

    public static string ALBUM_INFO_MESSAGE_1 = "表示したい画像を選んでください";
    public static string ALBUM_INFO_MESSAGE_2 = "キャラクターのポーズや表情を変更します";
    public static string ALBUM_INFO_MESSAGE_3 = "再生したい曲を選んでください";

    /// <summary>
    /// Language index whose strings were last written into the fields. It starts at 0, so a first
    /// call while the index is 0 returns early and keeps the initializer values.
    /// </summary>
    private static int loadedLanguage = 0;
    /// <summary>
    /// Compares the current language index from LocalizedAssetMgr with the cached one and rewrites
    /// all message fields only when they differ, so calling it often is cheap.
    /// </summary>
    public static void ReloadLocalizedMsg(){
        int languageNum = LocalizedAssetMgr.Instance.GetLanguageIndexNow();
        // Same language as last time: the fields already hold its text.
        if(languageNum == loadedLanguage){
            return;
        }
        // An index that matches none of these four cases changes no text, yet it is still recorded
        // below, so a later call with that same index also does nothing.
        switch((LocalizedAssetMgr.eLanguage)languageNum){
            case LocalizedAssetMgr.eLanguage.ja_jp:
                ReloadMsg_jp();
                break;

            case LocalizedAssetMgr.eLanguage.en_us:
                ReloadMsg_us();
                break;
            
            case LocalizedAssetMgr.eLanguage.zh_cn:
                ReloadMsg_cn();
                break;
            
            case LocalizedAssetMgr.eLanguage.zh_tw:
                ReloadMsg_tw();
                break;
        }
        // Recorded after the rewrite, so the next call with the same index takes the early return.
        loadedLanguage = languageNum;
    }

    /// <summary>
    /// Rewrites the Japanese set, which restores it after another language has overwritten the
    /// shared fields.
    /// </summary>
    private static void ReloadMsg_jp(){
        NEW_SAVEDATA_TEXT = "新規作成";
        SORT_MESSAGE = "データのソートを行います。\nよろしいですか？";
        SORT_OK_MESSAGE = "データをソートしました。";
        DELETE_MESSAGE = "選択中のセーブデータを削除します。\nよろしいですか？";
        CLEAR_ALL_MESSAGE = "全てのセーブデータとオプションを削除します。\nよろしいですか？";
        DELETE_OK_MESSAGE = "テータを削除しました。";
        MOVE_OK_MESSAGE = "データを移動しました。";
        BACK_TO_TITLE_MESSAGE = "タイトル画面に戻りますか？";
        SAVE_DIALOG_INFO_TEXT = "セーブするファイルを選んでください";
        LOAD_DIALOG_INFO_TEXT = "ロードするファイルを選んでください";
        SEIRI_DIALOG_INFO_TEXT = "移動/削除するデータを選んでください";
        KEYWORD_DIALOG_INFO_TEXT1 = "調べたい行を選んでください";
        KEYWORD_DIALOG_INFO_TEXT2 = "調べたい単語を選んでください";
        NON_SAVEDATA_MESSAGE = "セーブデータがありません";
        SAVE_CHECK_MESSAGE = "セーブデータを上書きします。\nよろしいですか？";
        LOAD_CHECK_MESSAGE = "データをロードします。\nよろしいですか？";
        SAVE_FINISH_MESSAGE  = "データのセーブが終了しました。";
        LOAD_FINISH_MESSAGE  = "データのロードが終了しました。";
        QSAVE_FINISH_MESSAGE = "クイックセーブしました。"; 
        QLOAD_FINISH_MESSAGE  = "クイックロードしました。";

        OPTION_TEXT_DEFAULT_MESSAGE = "テキストオプションを初期設定に戻します。\nよろしいですか？";
        OPTION_SOUND_DEFAULT_MESSAGE = "サウンドオプションを初期設定に戻します。\nよろしいですか？";
        OPTION_CONTROL_DEFAULT_MESSAGE = "コントローラオプションを初期設定に戻します。\nよろしいですか？";
        HIDEOPEN_WARNING_MESSAGE_LV2 = "全ての文章を既読にして分岐図を完成させます。\n一度設定すると元にもどせませんがよろしい\nですか。";
        HIDEOPEN_WARNING_MESSAGE_LV3 = "アルバムに全ての立ちキャラクターを登録し\n閲覧可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
        HIDEOPEN_WARNING_MESSAGE_LV4 = "アルバムに全ての背景CGと音楽を登録\nし閲覧/試聴可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
        HIDEOPEN_WARNING_MESSAGE_LV5 = "用語辞典に全ての単語を登録します。\n一度設定すると元にもどせませんがよろしい\nですか。";
        HIDEOPEN_WARNING_MESSAGE_LV6 = "アルバムに全てのイベントCGを登録し\n閲覧可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
        HIDEOPEN_WARNING_MESSAGE_LV7 = "結末一覧に全ての結末を登録し選択\n可能にします。\n一度設定すると元にもどせませんがよろしい\nですか。";
        HIDEOPEN_WARNING_MESSAGE_OPENED = "すでに設定されています。\nこの項目はOFFにできません。";
        HIDEOPEN_WARNING_MESSAGE_NONE = "結末に到達するまで使用できません。\n\n「ネタバレ」の詳細は「用語辞典」を\nご覧下さい。";

        HIDEOPEN_INFO_MESSAGE_LV1 = "分岐図の未読部分を半透明表示します";
        HIDEOPEN_INFO_MESSAGE_LV2 = "分岐図/本文を全て既読にします";
        HIDEOPEN_INFO_MESSAGE_LV3 = "アルバムに全てのキャラクターを登録します";
        HIDEOPEN_INFO_MESSAGE_LV4 = "アルバムに全ての背景と音楽を登録します";
        HIDEOPEN_INFO_MESSAGE_LV5 = "用語辞典に全ての単語を登録します";
        HIDEOPEN_INFO_MESSAGE_LV6 = "アルバムに全てのイベントCGを登録します";
        HIDEOPEN_INFO_MESSAGE_LV7 = "結末一覧に全ての結末を登録します";

        OPTION_INFO_MESSAGE = "";
        TEXT_INFO_MESSAGE = "文章の表示設定を行います";
        SOUND_INFO_MESSAGE = "サウンドの設定を行います";
        CONTROL_INFO_MESSAGE = "コントローラの設定を行います";
        HIDE_INFO_MESSAGE = "隠し要素の設定を行います";

        TEXT_OPTION_INFO_MESSAGE1 = "テキストの表示速度の設定をします";
        TEXT_OPTION_INFO_MESSAGE2 = "テキストスキップの設定をします";
        TEXT_OPTION_INFO_MESSAGE3 = "テキスト自動スキップの設定をします";
        TEXT_OPTION_INFO_MESSAGE4 = "テキスト自動送りの設定をします";
        TEXT_OPTION_INFO_MESSAGE5 = "用語辞典単語の色変えのあり／なしを設定します";
        SOUND_OPTION_INFO_MESSAGE1 = "サウンドの出力形式を設定します";
        SOUND_OPTION_INFO_MESSAGE2 = "音声（ボイス）の音量を設定します";
        SOUND_OPTION_INFO_MESSAGE3 = "音楽（BGM）の音量を設定します";
        SOUND_OPTION_INFO_MESSAGE4 = "キャラクター音声の大きさを設定します";
        SOUND_OPTION_INFO_MESSAGE5 = "効果音（SE）の音量を設定します";
        SOUND_OPTION2_INFO_MESSAGE1 = "音声（ボイス）のあり／なしを設定します";
        SOUND_OPTION2_INFO_MESSAGE2 = "システム音声のキャラクターを設定します";
        SHOCK_OPTION_INFO_MESSAGE1 = "コントローラの振動のあり／なしを設定します";

        ALBUM_INFO_MESSAGE_1 = "表示したい画像を選んでください";
        ALBUM_INFO_MESSAGE_2 = "キャラクターのポーズや表情を変更します";
        ALBUM_INFO_MESSAGE_3 = "再生したい曲を選んでください";
    }

    /// <summary>
    /// Writes the English set into the same fields; each assignment replaces whatever language was
    /// there before.
    /// </summary>
    private static void ReloadMsg_us(){
        NEW_SAVEDATA_TEXT = "Create new data";
        SORT_MESSAGE = "Sort the data. \nAre you sure?";
        SORT_OK_MESSAGE = "Files sorted.";
        DELETE_MESSAGE = "Delete the selected save data.\nAre you sure?";
        CLEAR_ALL_MESSAGE = "Delete all save data and options.\nAre you sure?";
        DELETE_OK_MESSAGE = "The selected File has been deleted.";
        MOVE_OK_MESSAGE = "File moved";
        BACK_TO_TITLE_MESSAGE = "Return to Title Screen?";
        SAVE_DIALOG_INFO_TEXT = "Please select save file";
        LOAD_DIALOG_INFO_TEXT = "Please select Save File";
        SEIRI_DIALOG_INFO_TEXT = "Select the file(s) you wish to move or delete";
        KEYWORD_DIALOG_INFO_TEXT1 = "Select the initial letter of the term to search";
        KEYWORD_DIALOG_INFO_TEXT2 = "Select the term you wish to learn more about";
        NON_SAVEDATA_MESSAGE = "No save data";
        SAVE_CHECK_MESSAGE = "Do you wish to overwrite this Save File?";
        LOAD_CHECK_MESSAGE = "The selected Save File will be loaded. Proceed?";
        SAVE_FINISH_MESSAGE  = "Data saved.";
        LOAD_FINISH_MESSAGE  = "Save File loaded.";
        QSAVE_FINISH_MESSAGE = "Quick saved";
        QLOAD_FINISH_MESSAGE  = "Quick loaded";

        OPTION_TEXT_DEFAULT_MESSAGE = "Restore all text options to default settings.\nProceed?";
        OPTION_SOUND_DEFAULT_MESSAGE = "Restore all audio options to default settings.\nProceed?";
        OPTION_CONTROL_DEFAULT_MESSAGE = "Restore all controller options to default settings.\nProceed?";
        HIDEOPEN_WARNING_MESSAGE_LV2 = "Set all text contents as read and complete the scenario chart\nOnce set, you will not be able to undo this setting. Proceed anyway?";
        HIDEOPEN_WARNING_MESSAGE_LV3 = "Add all character portraits to the album\nand make them viewable.\nOnce set, you will not be able to undo this setting. Proceed anyway?";
        HIDEOPEN_WARNING_MESSAGE_LV4 = "Add all background CGs and music to the album\nand make them viewable/playable.\nOnce set, you will not be able to undo this setting. Proceed anyway?";
        HIDEOPEN_WARNING_MESSAGE_LV5 = "Add all terms to the Dictionary.\nOnce set, you will not be able to undo this setting. Proceed anyway?";
        HIDEOPEN_WARNING_MESSAGE_LV6 = "Add all event CGs to the album\nand make them viewable.\nOnce set, you will not be able to undo this setting. Proceed anyway?";
        HIDEOPEN_WARNING_MESSAGE_LV7 = "Add all endings to Endings\nand make them selectable.\nOnce set, you will not be able to undo this setting. Proceed anyway?";
        HIDEOPEN_WARNING_MESSAGE_OPENED = "Configuration complete. \nThis option cannot be disabled.";
        HIDEOPEN_WARNING_MESSAGE_NONE = "This option is only available after an ending has been unlocked.\n\nFor details on “Spoilers,”\n” refer to “Dictionary”";

        HIDEOPEN_INFO_MESSAGE_LV1 = "Display unread portion in the scenario chart in semi-transparent text";
        HIDEOPEN_INFO_MESSAGE_LV2 = "Set all contents in the scenario chart as read";
        HIDEOPEN_INFO_MESSAGE_LV3 = "Add all characters to the album";
        HIDEOPEN_INFO_MESSAGE_LV4 = "Add all backgrounds and music to album";
        HIDEOPEN_INFO_MESSAGE_LV5 = "Add all terms to the Dictionary";
        HIDEOPEN_INFO_MESSAGE_LV6 = "Add all event CGs to the album";
        HIDEOPEN_INFO_MESSAGE_LV7 = "Add all endings to Endings";

        OPTION_INFO_MESSAGE = "";
        TEXT_INFO_MESSAGE = "Go to text display settings";
        SOUND_INFO_MESSAGE = "Go to sound settings";
        CONTROL_INFO_MESSAGE = "Configure controller layout";
        HIDE_INFO_MESSAGE = "Configure secrets";

        TEXT_OPTION_INFO_MESSAGE1 = "Adjust text display speed setting";
        TEXT_OPTION_INFO_MESSAGE2 = "Adjust text skip setting";
        TEXT_OPTION_INFO_MESSAGE3 = "Adjust text auto skip setting";
        TEXT_OPTION_INFO_MESSAGE4 = "Adjust text auto play setting";
        TEXT_OPTION_INFO_MESSAGE5 = "Toggle different color setting for terms in the Dictionary";
        SOUND_OPTION_INFO_MESSAGE1 = "Adjust audio output setting";
        SOUND_OPTION_INFO_MESSAGE2 = "Adjust voice volume";
        SOUND_OPTION_INFO_MESSAGE3 = "Adjust BGM volume";
        SOUND_OPTION_INFO_MESSAGE4 = "Adjust voice volume setting";
        SOUND_OPTION_INFO_MESSAGE5 = "Adjust SE volume";
        SOUND_OPTION2_INFO_MESSAGE1 = "Toggle character voice setting";
        SOUND_OPTION2_INFO_MESSAGE2 = "Adjust the character voice for system options";
        SHOCK_OPTION_INFO_MESSAGE1 = "Toggle controller vibration setting";

        ALBUM_INFO_MESSAGE_1 = "Select the illustration to be displayed";
        ALBUM_INFO_MESSAGE_2 = "Change character posture and expression";
        ALBUM_INFO_MESSAGE_3 = "Select the track you wish to play";
    }

    /// <summary>
    /// Writes the simplified Chinese set into the shared fields.
    /// </summary>
    private static void ReloadMsg_cn(){
        NEW_SAVEDATA_TEXT = "创建新存档";
        SORT_MESSAGE = "对档案进行排列。\n您确定吗？";
        SORT_OK_MESSAGE = "档案已完成排序。";
        DELETE_MESSAGE = "删除选择中的存档资料。\n您确定吗？";
        CLEAR_ALL_MESSAGE = "删除所有存档资料与选项设定。\n您确定吗？";
        DELETE_OK_MESSAGE = "档案删除完毕。";
        MOVE_OK_MESSAGE = "档案移动完毕。";
        BACK_TO_TITLE_MESSAGE = "确定要回到标题画面吗？";
        SAVE_DIALOG_INFO_TEXT = "请选择要存档的区域";
        LOAD_DIALOG_INFO_TEXT = "请选择要读取的档案";
        SEIRI_DIALOG_INFO_TEXT = "请选择要移动/移除的档案";
        KEYWORD_DIALOG_INFO_TEXT1 = "请选择想要查阅的术语前缀拚音";
        KEYWORD_DIALOG_INFO_TEXT2 = "请选择想要查阅的术语";
        NON_SAVEDATA_MESSAGE = "没有存档资料";
        SAVE_CHECK_MESSAGE = "将覆盖存档资料。是否继续？";
        LOAD_CHECK_MESSAGE = "即将读取本档案。是否继续？";
        SAVE_FINISH_MESSAGE  = "数据储存完毕。";
        LOAD_FINISH_MESSAGE  = "档案读取完毕。";
        QSAVE_FINISH_MESSAGE = "已快速存档";
        QLOAD_FINISH_MESSAGE  = "已快速读档";

        OPTION_TEXT_DEFAULT_MESSAGE = "将文字选项恢复成初始设定。\n是否继续";
        OPTION_SOUND_DEFAULT_MESSAGE = "将音效选项恢复成初始设定。\n是否继续";
        OPTION_CONTROL_DEFAULT_MESSAGE = "将控制器选项设定恢复成初始设定。\n是否继续";
        HIDEOPEN_WARNING_MESSAGE_LV2 = "全部的文字内容都设定为已读，并完成分支图\n一旦设定完毕将无法恢复，\n是否继续？";
        HIDEOPEN_WARNING_MESSAGE_LV3 = "将所有角色的立像登录至相簿，\n更改为可阅览状态。\n一旦设定完毕将无法恢复，\n是否继续？";
        HIDEOPEN_WARNING_MESSAGE_LV4 = "将所有背景CG与音乐登录至相簿，\n更改为可阅览、可试听的状态。\n一旦设定完毕将无法恢复，\n是否继续？";
        HIDEOPEN_WARNING_MESSAGE_LV5 = "将所有字词登录到用语辞典中。\n一旦设定完毕将无法恢复，\n是否继续？";
        HIDEOPEN_WARNING_MESSAGE_LV6 = "将所有事件CG登录至相簿，\n更改为可阅览状态。\n一旦设定完毕将无法恢复，\n是否继续？";
        HIDEOPEN_WARNING_MESSAGE_LV7 = "将所有结局登录至结局一览中，\n更改为可选择状态。\n一旦设定完毕将无法恢复，\n是否继续？";
        HIDEOPEN_WARNING_MESSAGE_OPENED = "设定完毕。\n这个项目无法关闭。";
        HIDEOPEN_WARNING_MESSAGE_NONE = "到达结局以前无法使用。\n\n关于“剧透”的详细情况\n请参阅”用语辞典”。";

        HIDEOPEN_INFO_MESSAGE_LV1 = "分支图中的未读部分以半透明显示";
        HIDEOPEN_INFO_MESSAGE_LV2 = "分支图/将内容全都设为已读";
        HIDEOPEN_INFO_MESSAGE_LV3 = "将所有角色登录至相簿";
        HIDEOPEN_INFO_MESSAGE_LV4 = "将所有背景与音乐登录至相簿";
        HIDEOPEN_INFO_MESSAGE_LV5 = "将所有字词登录到用语辞典中";
        HIDEOPEN_INFO_MESSAGE_LV6 = "将所有事件CG登录至相簿";
        HIDEOPEN_INFO_MESSAGE_LV7 = "将所有结局登录至结局一览中";

        OPTION_INFO_MESSAGE = "";
        TEXT_INFO_MESSAGE = "进行文字内容显示设置";
        SOUND_INFO_MESSAGE = "进行音效的设定";
        CONTROL_INFO_MESSAGE = "进行控制器的设定";
        HIDE_INFO_MESSAGE = "进行隐藏要素设定";

        TEXT_OPTION_INFO_MESSAGE1 = "调整文字显示速度的设定";
        TEXT_OPTION_INFO_MESSAGE2 = "调整文字Skip的设定";
        TEXT_OPTION_INFO_MESSAGE3 = "调整文字自动Skip的设定";
        TEXT_OPTION_INFO_MESSAGE4 = "调整文字自动播放的设定";
        TEXT_OPTION_INFO_MESSAGE5 = "调整用语辞典中的术语是否以不同颜色显示的设定";
        SOUND_OPTION_INFO_MESSAGE1 = "调整音效输出方式的设定";
        SOUND_OPTION_INFO_MESSAGE2 = "调整语音音量大小的设定";
        SOUND_OPTION_INFO_MESSAGE3 = "调整BGM的音量大小";
        SOUND_OPTION_INFO_MESSAGE4 = "设定角色的声音大小";
        SOUND_OPTION_INFO_MESSAGE5 = "调整SE的音量大小";
        SOUND_OPTION2_INFO_MESSAGE1 = "调整是否开启语音的设定";
        SOUND_OPTION2_INFO_MESSAGE2 = "设定用于系统音效的角色语音";
        SHOCK_OPTION_INFO_MESSAGE1 = "调整是否开启手柄震动的设定";

        ALBUM_INFO_MESSAGE_1 = "请选择想要显示的图片";
        ALBUM_INFO_MESSAGE_2 = "变更角色的姿势与表情";
        ALBUM_INFO_MESSAGE_3 = "请选择想要播放的乐曲";
    }

    /// <summary>
    /// Writes the traditional Chinese set into the shared fields.
    /// </summary>
    private static void ReloadMsg_tw(){
        NEW_SAVEDATA_TEXT = "新規作成";
        SORT_MESSAGE = "對檔案進行排列。\n確定嗎？";
        SORT_OK_MESSAGE = "檔案已完成排序。";
        DELETE_MESSAGE = "刪除選擇中的存檔資料。\n您確定嗎。";
        CLEAR_ALL_MESSAGE = "刪除所有存檔資料與選項設定。\n您確定嗎？";
        DELETE_OK_MESSAGE = "檔案刪除完成。";
        MOVE_OK_MESSAGE = "檔案移動完成。";
        BACK_TO_TITLE_MESSAGE = "確定要回到標題畫面嗎？";
        SAVE_DIALOG_INFO_TEXT = "請選擇要存檔的欄位";
        LOAD_DIALOG_INFO_TEXT = "請選擇要讀取的檔案";
        SEIRI_DIALOG_INFO_TEXT = "請選擇要移動/移除的檔案";
        KEYWORD_DIALOG_INFO_TEXT1 = "請選擇想要瞭解的單字字首拚音";
        KEYWORD_DIALOG_INFO_TEXT2 = "請選擇想要瞭解的單字";
        NON_SAVEDATA_MESSAGE = "沒有存檔資料";
        SAVE_CHECK_MESSAGE = "將覆蓋存檔資料。您確定嗎？";
        LOAD_CHECK_MESSAGE = "將讀取此檔案。您確定嗎？";
        SAVE_FINISH_MESSAGE  = "資料儲存完成。";
        LOAD_FINISH_MESSAGE  = "檔案讀取完成。";
        QSAVE_FINISH_MESSAGE = "已快速存檔";
        QLOAD_FINISH_MESSAGE  = "已快速讀檔";

        OPTION_TEXT_DEFAULT_MESSAGE = "將文字選項恢復成初始設定。\n您確定嗎？";
        OPTION_SOUND_DEFAULT_MESSAGE = "將音效選項恢復成初始設定。\n您確定嗎？";
        OPTION_CONTROL_DEFAULT_MESSAGE = "將控制器選項設定恢復成初始設定。\n您確定嗎？";
        HIDEOPEN_WARNING_MESSAGE_LV2 = "全部的文字內容都設定為已讀，並完成分支圖\n一旦設定完成就沒辦法恢復，\n您確定要繼續嗎？";
        HIDEOPEN_WARNING_MESSAGE_LV3 = "將所有角色的立像登錄至相簿，\n更改為可閱覽狀態。\n一旦設定完成就沒辦法恢復，\n您確定要繼續嗎？";
        HIDEOPEN_WARNING_MESSAGE_LV4 = "將所有背景CG與音樂登錄至相簿，\n更改為可閱覽、試聽的狀態。\n一旦設定完成就沒辦法恢復，\n您確定要繼續嗎？";
        HIDEOPEN_WARNING_MESSAGE_LV5 = "將所有字詞登錄到用語辭典中。\n一旦設定完成就沒辦法恢復，\n您確定要繼續嗎？";
        HIDEOPEN_WARNING_MESSAGE_LV6 = "將所有事件CG登錄至相簿，\n更改為可閱覽。\n一旦設定完成就沒辦法恢復，\n您確定要繼續嗎？";
        HIDEOPEN_WARNING_MESSAGE_LV7 = "將所有結局登錄至結局一覽中，\n更改為可選擇。\n一旦設定完成就沒辦法恢復，\n您確定要繼續嗎？";
        HIDEOPEN_WARNING_MESSAGE_OPENED = "已設定完成。\n這個項目無法關閉。";
        HIDEOPEN_WARNING_MESSAGE_NONE = "到達結局以前無法使用。\n\n「劇透」的詳細\n請參閱「用語辭典」。";

        HIDEOPEN_INFO_MESSAGE_LV1 = "分支圖中的未讀部分以半透明顯示";
        HIDEOPEN_INFO_MESSAGE_LV2 = "分支圖/將內容全都設為已讀";
        HIDEOPEN_INFO_MESSAGE_LV3 = "將所有角色登錄至相簿";
        HIDEOPEN_INFO_MESSAGE_LV4 = "將所有背景與音樂登錄至相簿";
        HIDEOPEN_INFO_MESSAGE_LV5 = "將所有字詞登錄到用語辭典中";
        HIDEOPEN_INFO_MESSAGE_LV6 = "將所有事件CG登錄至相簿";
        HIDEOPEN_INFO_MESSAGE_LV7 = "將所有結局登錄至結局一覽中";

        OPTION_INFO_MESSAGE = "";
        TEXT_INFO_MESSAGE = "進行文字內容顯示設定";
        SOUND_INFO_MESSAGE = "進行音效的設定";
        CONTROL_INFO_MESSAGE = "進行控制器的設定";
        HIDE_INFO_MESSAGE = "進行隱藏要素設定";

        TEXT_OPTION_INFO_MESSAGE1 = "調整文字顯示速度的設定";
        TEXT_OPTION_INFO_MESSAGE2 = "調整文字Skip的設定";
        TEXT_OPTION_INFO_MESSAGE3 = "調整文字自動Skip的設定";
        TEXT_OPTION_INFO_MESSAGE4 = "調整文字自動播放的設定";
        TEXT_OPTION_INFO_MESSAGE5 = "調整用語辭典中的單字是否以不同顏色顯示的設定";
        SOUND_OPTION_INFO_MESSAGE1 = "調整音效輸出方式的設定";
        SOUND_OPTION_INFO_MESSAGE2 = "調整語音音量大小的設定";
        SOUND_OPTION_INFO_MESSAGE3 = "調整BGM的音量大小";
        SOUND_OPTION_INFO_MESSAGE4 = "調整語音音量大小的設定";
        SOUND_OPTION_INFO_MESSAGE5 = "調整SE的音量大小";
        SOUND_OPTION2_INFO_MESSAGE1 = "調整是否開啟語音的設定";
        SOUND_OPTION2_INFO_MESSAGE2 = "設定用於系統音效的角色語音";
        SHOCK_OPTION_INFO_MESSAGE1 = "調整是否開啟手把震動的設定";

        ALBUM_INFO_MESSAGE_1 = "請選擇想要顯示的圖片";
        ALBUM_INFO_MESSAGE_2 = "變更角色的姿勢與表情";
        ALBUM_INFO_MESSAGE_3 = "請選擇想要播放的曲子";
    }

    // Start is called before the first frame update
    void Start()
    {
        yesno.GetComponent<ButtonGroup>().alwaysUpdate = true;
    }

    /// <summary>
    /// Seconds left before key input is read. It is held at 0.1 while the dialog is closed and
    /// counts down only once the dialog is open, so input in the first 0.1 s after opening is
    /// ignored.
    /// </summary>
    float timeWait;
    /// <summary>
    /// Gate for the button-less layouts: when false, one Enter/Esc press is used up only to set it
    /// back to true, and the next press confirms.
    /// </summary>
    private bool isEnteredTwice = true;
    // Update is called once per frame
    void Update()
    {
        // Reset on every closed frame, so each opening gets the full 0.1 s delay again.
        if(!isOpened()){
            timeWait = 0.1f;
            return;
        }
        // Clamped at 0 so a long frame cannot drive it negative. For example, with 0.1 left and a
        // 0.016 s frame it becomes 0.084, and input is still skipped.
        timeWait = Mathf.Max(timeWait - Time.deltaTime,0);
        if(timeWait > 0){
            return;
        }

        // The yes/no layout is the only one with a selection; the OK and push layouts fall through
        // to the single-action branch below.
        if(yesno.activeSelf){
            // Read every frame from the group, so a selection changed by other means, not by these
            // keys, is also respected.
            int selected = yesno.GetComponent<ButtonGroup>().selected;

            // Left and right step the index by one; SetSelect returns the index it actually
            // applied, and that value decides the Enter result in the same frame.
            if(inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT)){
                selected = yesno.GetComponent<ButtonGroup>().SetSelect(selected-1);
            }else if(inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT)){
                selected = yesno.GetComponent<ButtonGroup>().SetSelect(selected+1);
            } 

            // Enter answers by the highlighted button: index 0 runs clickYes and any other index
            // runs clickNo.
            if(inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER)){
                if(selected == 0){
                    clickYes();
                }else{
                    clickNo();
                }
            }else if(inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC)){
                // Esc always answers no, whatever button is highlighted.
                clickNo();
            }
        }else{
            // In the OK and push layouts, Enter and Esc both confirm. For the push layout
            // callbackYes is null and a close is already pending, so this only plays the click
            // sound.
            if((inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
            || (inputEvent.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC))){
                if(!isEnteredTwice){
                    isEnteredTwice = true;
                }else{
                    clickYes();
                }
            }
        }
    }

    /// <summary>
    /// Sizes the background from the message and returns the text block's height. Every character
    /// counts as 44 units wide and every line as 44 units tall, whatever the glyph. A null message
    /// throws on mes.Length.
    /// </summary>
    private int SetBgSizeAuto(string mes, bool hasButton){
        int lineCount = 1;
        int maxCol = 0;
        int col = 0;
        for(int i=0; i<mes.Length; i++){
            // The newline itself is counted before the check, so a line ending in \n measures one
            // more than its visible characters.
            col += 1;
            if(mes[i] == '\n'){
                if(col > maxCol){
                    maxCol = col;
                }

                lineCount += 1;
                col = 0;
            }
        }
        // The last line, a single line too, counts like the others.
        if(col > maxCol){
            maxCol = col;
        }

        // Worked example "ab\ncde": the first line reaches col 3 (with its \n), and the last line
        // also gives 3, so maxCol is 3 and lineCount is 2. Width is 98+3*44=230, height is
        // 115+2*44=203, and textHeight is 88. An empty string gives width 98 and textHeight 44.
        int width = 98 + maxCol * 44;
        int height = 115 + lineCount * 44;
        int textHeight = lineCount * 44;
        // Extra 120 units below the text make room for the button row; the push layout passes
        // false and gets none.
        if(hasButton){
            height += 120;
        }
        bg.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(width, height);

        // Callers raise the text by half of this value, so with an upper-center alignment the
        // block sits above the button area.
        return textHeight;
    }
    /// <summary>
    /// The dialog counts as open whenever root is active, including during the close delay after a
    /// click, when clickYes or clickNo has turned it back on.
    /// </summary>
    public bool isOpened(){
        return root.activeSelf;
    }
    /// <summary>
    /// Opens the two-button layout. cbNo may be null, and then cancelling only closes. Any pending
    /// close or timed notice is cancelled first so it cannot hide this dialog.
    /// </summary>
    public void OpenYesNoDialog(string mes, System.Action cbYes, System.Action cbNo = null){
        int offsetY = SetBgSizeAuto(mes, true);
        TextObject.GetComponent<Text>().text = mes;
        TextObject.GetComponent<Text>().alignment = TextAnchor.UpperCenter;
        // Integer division: a textHeight of 88 puts the text at y=44, and 132 (three lines) puts
        // it at y=66.
        TextObject.transform.localPosition = new Vector2(0,offsetY/2);
        root.SetActive(true);
        yesno.SetActive(true);
        ok.SetActive(false);
        callbackYes = cbYes;
        callbackNo = cbNo;
        callbackClose = null;
        // Starts with index 1 (no) highlighted, so an Enter pressed without moving chooses no.
        yesno.GetComponent<ButtonGroup>().SetSelect(1);

        // Stays set until RecoverInputUpdate finishes or this object is destroyed; no other path
        // in this class clears it.
        inputEvent.stopUpdate = true;
        // Stopping the old coroutine also drops its callbackClose call, because that call only
        // runs at the coroutine's end.
        if(closeCor != null){
            StopCoroutine(closeCor);
            closeCor = null;
        }
    }
    /// <summary>
    /// Opens the single-button layout. Space for the button is reserved like the yes/no layout, but
    /// no selection is set because the Update branch for this layout ignores it.
    /// </summary>
    public void OpenOkDialog(string mes, System.Action cbOk){
        int offsetY = SetBgSizeAuto(mes, true);
        TextObject.GetComponent<Text>().text = mes;
        TextObject.GetComponent<Text>().alignment = TextAnchor.UpperCenter;
        TextObject.transform.localPosition = new Vector2(0,offsetY/2);
        root.SetActive(true);
        yesno.SetActive(false);
        ok.SetActive(true);
        // Stored as the yes callback so Enter, Esc and clickYes all run it; clickNo does nothing
        // here but close.
        callbackYes = cbOk;
        callbackNo = null;
        callbackClose = null;

        inputEvent.stopUpdate = true;
        if(closeCor != null){
            StopCoroutine(closeCor);
            closeCor = null;
        }
    }

    /// <summary>
    /// Shows a timed notice with no buttons, centered at the origin, and closes itself after about
    /// one second, then calls cb. Key presses do not shorten the wait.
    /// </summary>
    public void OpenPushDialog(string mes, System.Action cb){
        // The returned height is not needed because the text is centered at 0 rather than raised.
        SetBgSizeAuto(mes, false);
        TextObject.GetComponent<Text>().text = mes;
        TextObject.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
        TextObject.transform.localPosition = new Vector2(0,0);
        root.SetActive(true);
        yesno.SetActive(false);
        ok.SetActive(false);
        callbackYes = null;
        callbackNo = null;
        callbackClose = cb;

        inputEvent.stopUpdate = true;
        if(closeCor != null){
            StopCoroutine(closeCor);
            closeCor = null;
        }
        if(closeCor == null){
            // A longer delay than the 0.1 s used after clicks; the notice stays on screen for this
            // whole time before RecoverInputUpdate hides it and calls cb.
            closeCor = StartCoroutine( RecoverInputUpdate(1.0f) );
        }
    }

    /// <summary>
    /// Runs the confirm callback, then schedules the 0.1 s close and plays the click sound. If the
    /// callback opened another dialog, it returns at once so the new dialog is not closed.
    /// </summary>
    public void clickYes(){
        if(callbackYes != null){
            // Hidden before the call so that the callback sees isOpened() as false and can open a
            // new dialog, which would turn root back on.
            root.SetActive(false);
            callbackYes.Invoke();
            // Root active again means the callback opened another dialog. That dialog owns the box
            // now, so no close is scheduled and no sound is played.
            if(root.activeSelf){
                return;
            }
            // Shown again so the dialog stays visible during the short close delay;
            // RecoverInputUpdate hides it for good.
            root.SetActive(true);
        }

        // When a close is already pending, for instance a push notice's 1 s timer or an earlier
        // click, it is kept rather than replaced, so its timing and callback stand.
        if(closeCor == null){
            closeCor = StartCoroutine( RecoverInputUpdate(0.1f) );
        }
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CLICK);
    }

    /// <summary>
    /// Mirror of clickYes for the cancel path: the same hide, invoke and reopen check, then the 0.1
    /// s close. With no callbackNo it only closes.
    /// </summary>
    public void clickNo(){
        if(callbackNo != null){
            root.SetActive(false);
            callbackNo.Invoke();
            if(root.activeSelf){
                return;
            }
            root.SetActive(true);
        }
        if(closeCor == null){
            closeCor = StartCoroutine( RecoverInputUpdate(0.1f) );
        }
        // The cancel sound distinguishes this path from clickYes's click sound.
        SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
    }

    /// <summary>
    /// Waits waitTime seconds of frame time, then closes the dialog and releases input. At 60 fps,
    /// 0.1 s lasts about 6 frames and 1.0 s about 60.
    /// </summary>
    private IEnumerator RecoverInputUpdate(float waitTime){
        // Counted with Time.deltaTime once per frame, so the wait follows the time scale; a time
        // scale of 0 keeps the dialog open.
        while(waitTime > 0.0f){
            waitTime -= Time.deltaTime;
            yield return null;
        }
        // Hidden and unblocked before closeCor is cleared and the callback runs, so a callback
        // that opens a new dialog starts from a closed state and can schedule its own close.
        root.SetActive(false);
        inputEvent.stopUpdate = false;
        // Cleared here because a finished coroutine would otherwise block the null checks that
        // start the next close.
        closeCor = null;
        if(callbackClose != null){
            callbackClose.Invoke();
        }
    }

    /// <summary>
    /// Releases the static input block and hides the dialog when this object goes away, so a dialog
    /// destroyed while open does not leave inputEvent.stopUpdate set.
    /// </summary>
    private void OnDestroy()
    {
        closeCor = null;
        inputEvent.stopUpdate = false;
        root.SetActive(false);
    }
}
