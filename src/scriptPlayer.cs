/*
 * Runs a parsed script one line at a time from a coroutine. Some of the static flags here are read
 * by other code, such as spriteBase, to make changes instant. Start clears the flags and starts
 * Play. Play first takes over a pending save load, waits one frame, then loads the script and
 * loops over its lines until isEnd is set. Message lines are awaited through ShowMessage, while
 * command lines go through Run without yielding, so consecutive commands all run in the same
 * frame. Goto, jump and macros steer the loop only by rewriting lines and nextStep, which Play
 * reads on its next pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// scriptPlayerシーンのスクリプト再生。userDataUtil.start_script_nameを再生し、LoadSaveDataIndexが0以上ならその
/// セーブデータのスクリプトを保存されたステップから再開する。
/// メッセージ行はmessageControllerで表示してバックログに渡し、マクロはmarcoParserで展開し、
/// 「対象.メソッド(引数)」のコマンドはシーンのコントローラの同名のpublicメソッドを呼ぶ。
/// 自前のコマンドは goto(ラベル)、jump(スクリプト名)、if(名前,比較,値,ラベル)、end() のみ。
/// スキップキーでスキップ（可否はuserDataUtil.isSkip）、オートキーでオート再生を切り替える。
/// </summary>
public class scriptPlayer : MonoBehaviour
{
    //スキップ中
    public static bool skip;
    //スキップ切り替え中
    public static bool skipSwitch;
    //ロード時の読み進め中
    public static bool doJump;
    //サブ画面を開いている間の一時停止
    public static bool pause;

    //シーンのコントローラ
    public spriteController bgController;
    public spriteController charaController;
    public charaSingleController faceController;
    public messageController mesController;
    public bloodmeter meterController;
    public movieController movieController;

    /// <summary>
    /// Parsed script lines; a line's index is its step. Load replaces the whole list.
    /// </summary>
    private List<commandSet> lines = new List<commandSet>();
    //実行中の命令の位置（セーブに使う）
    private int step;
    /// <summary>
    /// Index of the next line to run. Goto and Load rewrite it from inside Run, and Play picks up
    /// the new value on its next iteration.
    /// </summary>
    private int nextStep;
    /// <summary>
    /// Set only by End, which both the end command and running past the last line reach; it stops
    /// the Play loop.
    /// </summary>
    private bool isEnd;

    void Start()
    {
        // These flags are static, so they would otherwise carry over from an earlier run of this
        // scene.
        skip = false;
        skipSwitch = false;
        pause = false;
        StartCoroutine(Play());
    }

    void Update()
    {
        if (inputEvent.Instance.isSetSkipKey())
        {
            // Toggles skipping. If skipping is on, it turns off; if it is off, it turns on only
            // when userDataUtil.isSkip allows it for the current script.
            skip = !skip && userDataUtil.isSkip(userDataUtil.now_script_name, true);
        }
        // Copied every frame so the message controller always follows the current skip state.
        mesController.skipPlayFlag = skip;
        if (inputEvent.Instance.isAutoPlayKey())
        {
            mesController.autoPlayFlag = !mesController.autoPlayFlag;
        }
    }

    //現在のステップ（セーブデータに保存する）
    public int GetStep()
    {
        return step;
    }

    //画像とメッセージの状態をセーブデータに書き出す
    public void SaveDisplay()
    {
        // The slot numbers 0 and 1 must match the ones Play passes to load when a resume finishes.
        charaController.save(0);
        bgController.save(1);
        mesController.save(2);
    }

    IEnumerator Play()
    {
        int resumeStep = 0;
        string path = userDataUtil.start_script_name;
        int loadIndex = userDataUtil.LoadSaveDataIndex;
        // Cleared at once so that a later start of this scene does not load the same save again.
        userDataUtil.LoadSaveDataIndex = -1;
        // If load fails, the start script plays from step 0 as usual.
        if (loadIndex >= 0 && userDataUtil.load(loadIndex, false))
        {
            path = userDataUtil.getLastScriptFile();
            resumeStep = userDataUtil.getScriptStep();
            // With resumeStep above 0, the script is replayed from its first line with instant
            // effects up to the saved step, which rebuilds state that the save does not hold.
            doJump = resumeStep > 0;
        }
        // 各コントローラのStartが済むのを待つ
        yield return null;

        Load(path);
        while (!isEnd)
        {
            if (doJump && nextStep >= resumeStep)
            {
                doJump = false;
                charaController.load(0);
                bgController.load(1);
                mesController.load();
            }
            // Holds only between lines, never in the middle of a message.
            while (pause)
            {
                yield return null;
            }
            // Running past the last line behaves like an end command.
            if (nextStep >= lines.Count)
            {
                End();
                break;
            }
            // step keeps the line being run, so a save taken during a message records that
            // message.
            step = nextStep++;
            commandSet cmd = lines[step];
            // A line with an empty message and an empty command does nothing.
            if (cmd.message != "")
            {
                yield return ShowMessage(cmd.message);
            }
            else if (cmd.command != "")
            {
                Run(cmd);
            }
        }
    }

    //スクリプトを読み込んで先頭から再生する
    void Load(string path)
    {
        lines = AsReader.Read(path);
        nextStep = 0;
        // Moved before now_script_name is overwritten, so it holds the previous script.
        userDataUtil.last_script_name = userDataUtil.now_script_name;
        userDataUtil.now_script_name = Path.GetFileName(path);
        userDataUtil.setLastScriptFile(path);
        userDataUtil.AddScript(userDataUtil.now_script_name);
    }

    IEnumerator ShowMessage(string mes)
    {
        // While skipping, the message is shown whole at once.
        mesController.showAllFromLoad = skip;
        mesController.showMessage(mes, true);
        while (!mesController.isMessageEnd())
        {
            yield return null;
        }
        // The log entry is added only after the message finishes, with the speaker name the
        // controller holds at that moment.
        messageLog.Instance.AddLog(mesController.GetName(), mes);
    }

    void Run(commandSet cmd)
    {
        // Each expanded line is parsed and run in turn, and may itself be a macro. A goto inside a
        // macro still moves nextStep for the main loop.
        List<string> extended = marcoParser.getExtendedMarco(cmd);
        if (extended != null)
        {
            foreach (string line in extended)
            {
                Run(AsReader.Parse(line));
            }
            return;
        }

        List<string> para = cmd.para_list;
        // A call with empty parentheses, such as end(), parses as one empty argument. It becomes
        // no arguments, so parameterless methods match.
        if (para.Count == 1 && para[0] == "")
        {
            para = new List<string>();
        }
        switch (cmd.command)
        {
            case "goto":
                Goto(para[0]);
                return;
            case "jump":
                // Marked as read before Load replaces now_script_name.
                userDataUtil.SetReaded(userDataUtil.now_script_name);
                Load(scriptPathConverter.findFile(para[0]));
                return;
            case "if":
                // When the userDataUtil.checkValue comparison holds, control goes to the label in
                // the fourth argument; otherwise the next line runs.
                if (userDataUtil.checkValue(para[0], para[1], para[2]))
                {
                    Goto(para[3]);
                }
                return;
            case "end":
                End();
                return;
        }

        // Example: bg.SetPos(10,20) gives dot 2, method name SetPos and target bg.
        int dot = cmd.command.IndexOf(".");
        if (dot < 0)
        {
            throw new InvalidOperationException("不明なコマンド: " + cmd.command);
        }
        string name = cmd.command.Substring(dot + 1);
        object target = GetTarget(cmd.command.Substring(0, dot));
        // ロード時の読み進め中はセーブデータに保存済みの値を二重に書き換えない
        if (doJump && target is Type)
        {
            // Only the data target resolves to a Type, so only the static userDataUtil calls are
            // dropped. Controller commands still run to rebuild the display.
            return;
        }
        Call(target, name, para);
    }

    object GetTarget(string name)
    {
        switch (name)
        {
            case "bg": return bgController;
            case "chara": return charaController;
            case "face": return faceController;
            case "msg": return mesController;
            case "meter": return meterController;
            case "movie": return movieController;
            case "sound": return SoundManager.Instance;
            case "log": return messageLog.Instance;
            case "data": return typeof(userDataUtil);
        }
        throw new InvalidOperationException("不明なコマンドの対象: " + name);
    }

    //対象の同名のpublicメソッドを、スクリプトの引数を引数の型に変換して呼ぶ
    static void Call(object target, string name, List<string> para)
    {
        // A Type target means static methods of that type; any other target means instance methods
        // of its runtime type.
        Type type = target as Type ?? target.GetType();
        BindingFlags flags = BindingFlags.Public | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
        // The first overload in GetMethods order whose parameters can all be filled is invoked.
        // Reflection does not promise that order.
        foreach (MethodInfo method in type.GetMethods(flags))
        {
            ParameterInfo[] info = method.GetParameters();
            // Passing more script arguments than parameters rules an overload out. Passing fewer
            // is allowed if the rest have defaults.
            if (method.Name != name || info.Length < para.Count)
            {
                continue;
            }
            object[] args = new object[info.Length];
            bool ok = true;
            for (int i = 0; i < info.Length && ok; i++)
            {
                if (i >= para.Count)
                {
                    // Example: calling a three-parameter method with two arguments works only if
                    // the third parameter has a default.
                    ok = info[i].HasDefaultValue;
                    args[i] = info[i].DefaultValue;
                }
                else if (info[i].ParameterType == typeof(string))
                {
                    args[i] = para[i];
                }
                else if (info[i].ParameterType == typeof(int))
                {
                    args[i] = constValue.GetIntValue(para[i]);
                }
                else if (info[i].ParameterType == typeof(float))
                {
                    // int, float and bool all go through GetIntValue. A float receives the integer
                    // result cast to float, and a bool is true for any nonzero value.
                    args[i] = (float)constValue.GetIntValue(para[i]);
                }
                else if (info[i].ParameterType == typeof(bool))
                {
                    args[i] = constValue.GetIntValue(para[i]) != 0;
                }
                else
                {
                    // Any other parameter type rejects this overload.
                    ok = false;
                }
            }
            if (!ok)
            {
                continue;
            }
            // スクリプトから操作する表示部品は表示しておく
            if (target is MonoBehaviour mb && !mb.gameObject.activeSelf)
            {
                mb.gameObject.SetActive(true);
            }
            method.Invoke(method.IsStatic ? null : target, args);
            return;
        }
        // Reached when no public method of that name accepted the arguments.
        throw new InvalidOperationException("呼べないコマンド: " + type.Name + "." + name + "(" + string.Join(",", para) + ")");
    }

    void Goto(string label)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            // The first matching label from the top wins if labels repeat. Execution resumes on
            // the line after the label.
            if (lines[i].label == label)
            {
                nextStep = i + 1;
                return;
            }
        }
        throw new InvalidOperationException("ラベルがありません: " + label);
    }

    //スクリプトの終わり：既読にしてタイトルへ戻る
    void End()
    {
        // isEnd is set before the scene change so the Play loop stops on its next check.
        isEnd = true;
        userDataUtil.SetReaded(userDataUtil.now_script_name);
        userDataUtil.saveSystemData();
        SceneManager.LoadScene("Title");
    }
}
