/*
 * Runs a chain of per-frame steps in order. Callers register a start callback, then steps that
 * return true when finished, then an end callback, using the chaining methods, and finally call
 * Start. Each Update advances at most one step. When the last step finishes, the end callback runs
 * once and the chain stays ended. Pause holds the chain on its current step, and Stop marks it
 * ended without calling the end callback.
 */
using UnityEngine;
using System;

/* 連続動作系アニメーション制御に用いるクラス
     クラス名：T_AnimCmd
*/
public class T_AnimCmd
{
    /// <summary>
    /// Starting as ended makes Update do nothing until Start is called.
    /// </summary>
    bool m_isAnimEnd = true;

    //アニメーション開始時に呼び出す関数の登録
    Action m_funcStart;

    //アニメーション終了時に呼び出す関数の登録
    Action m_funcTerm;

    //コマンドオブジェクト配列
    T_AnimCmdObj[] m_arrCmdObj;

    //総ステップ数
    int m_numStep;

    //現在のステップ
    int m_stepNow;

    //アニメーションが開始したか
    bool m_isStarted;

    //アニメーションを一時停止するか
    bool m_isPaused;

    /* 
        コマンドを1フレーム分進める。
    */
    public void Update ()
    {
        if (m_isAnimEnd||m_isPaused) return;

        //ひとつのコマンドの完了時にコマンドを進める
        m_stepNow += (m_arrCmdObj[m_stepNow].Update()) ? 1:0;

        //総ステップ数と現在のステップが等しい時にアニメーション終了宣言
        m_isAnimEnd = m_stepNow>=m_numStep;
        // Once ended, Update returns at its first check, so the end callback is not repeated on
        // later frames.
        if (m_isAnimEnd && m_funcTerm!=null) m_funcTerm();
    }

    //アニメーションが開始した時に実行する関数を登録
    public T_AnimCmd OnStart (Action func)
    {
        m_funcStart = func;
        return this;
    }

    //アニメーションの終了時に実行する関数を登録
    public T_AnimCmd OnEnd (Action func)
    {
        m_funcTerm = func;
        return this;
    }

    //アニメーション処理を登録
    public T_AnimCmd Append (Func<bool> func)
    {
        //デリゲートが未生成の時
        if(m_arrCmdObj == null)
        {
            //配列の生成、追加したデリゲートを登録
            m_arrCmdObj = new T_AnimCmdObj[]{ new T_AnimCmdObj(func) };
            m_numStep = 1;
            return this;
        }

        //配列のサイズを調整。インスタンスを生成、デリゲートを代入
        int len = m_arrCmdObj.Length;
        // The array grows by one for each Append, so steps run in the order they were appended.
        Array.Resize(ref m_arrCmdObj, len+1);
        m_arrCmdObj[len] = new T_AnimCmdObj(func);
        m_numStep = m_arrCmdObj.Length;
        return this;
    }

    //アニメーション開始処理
    public void Start ()
    {
        //アニメーション開始時の関数を呼び出し
        m_funcStart();

        //パラメータの初期化
        m_stepNow = 0;
        m_isStarted = true;
        m_isPaused = false;
        m_isAnimEnd = false;

        //コマンドオブジェクトの初期化
        for(int i = 0; i<m_arrCmdObj.Length; i++)
        {
            // Each step object is reset, so calling Start again replays the chain from its first
            // step.
            m_arrCmdObj[i].Start();
        }
    }

    //アニメーションを再生
    public void Play ()
    {
        // Play only runs the start callback if Start was never called, and it does not reset the
        // steps.
        if(!m_isStarted) m_funcStart();
        m_isPaused = false;
    }

    //アニメーションを一時停止する
    public void Pause ()
    {
        m_isPaused = true;
    }

    //アニメーションを終了する
    public void Stop ()
    {
        m_isAnimEnd = true;
    }

    //アニメーションが終了したか
    public bool IsAnimEnd ()
    {
        return m_isAnimEnd;
    }

    //アニメーション実行関数オブジェクトを扱うクラス
    class T_AnimCmdObj
    {
        bool m_isAnimEnd = false;

        //実行関数
        Func<bool> m_func;

        //子階層のコマンド
        T_AnimCmdObj[] m_arrChild;

        public T_AnimCmdObj (Func<bool> func)
        {
            m_func = func;
        }

        /* 
            親コマンドが呼び出した時に実行する関数。
            子階層のコマンドが完了しなければ完了しない。
            子階層のコマンドが存在せず、処理が完了したら完了する。
        */
        public bool Update ()
        {
            if(m_isAnimEnd) return m_isAnimEnd;

            // The wrapped function runs on each call, and its return value decides whether the
            // parent moves on.
            bool end = m_func();
            if(m_arrChild!=null && m_arrChild.Length != 0)
            {
                for(int i = 0; i<m_arrChild.Length; i++)
                {
                    if(m_arrChild[i].Update()) end = false;
                }
            }

            return end;
        }

        public void Start ()
        {
            m_isAnimEnd = false;
            if(m_arrChild!=null && m_arrChild.Length != 0)
            {
                for(int i = 0; i<m_arrChild.Length; i++)
                {
                    m_arrChild[i].Start();
                }
            }
        }
    }
}
