/*
 * Switches between state objects held in a caller-supplied dictionary keyed by name. Update and
 * PostUpdate forward to the current state. A change can happen at once through ChangeState, which
 * deactivates the old state before activating the new one, or be reserved with SetNextState and
 * carried out when CheckNextState is called.
 */
using System.Collections.Generic;

//状態監視処理の切り替えを行う
public class T_State
{
    //状態遷移リスト
    Dictionary<string, T_StateObj> ownerState;

    //現在の状態オブジェクト
    T_StateObj stateNow = new T_StateObj();

    //遷移予約がある場合の遷移先の状態
    string stateNext;

    //現在の状態
    string stateName;
    
    //状態遷移リストの参照を初期化
    public void Assign (Dictionary<string, T_StateObj> state)
    {
        ownerState = state;
    }
    
    //現在状態の更新処理
    public void Update ()
    {
        stateNow.Update();
    }

    //現在状態の後更新処理
    public void PostUpdate ()
    {
        stateNow.PostUpdate();
    }

    //遷移予約のチェックを行う
    public void CheckNextState ()
    {
        //遷移予約がある場合は実行する
        if(stateNext != null)
        {
            //遷移先を退避、遷移予約リセット、状態遷移
            string s = stateNext;
            stateNext = null;
            ChangeState(s);
        }
    }

    //現在の状態を変更
    public void ChangeState (string next)
    {
        //現在状態の非アクティブ化
        stateNow.Deactivate();
        // A reservation made before or during the old state's Deactivate is dropped. One made in
        // the new state's Activate survives until the next CheckNextState.
        stateNext = null;

        //状態遷移対象とアクティブ化
        stateNow = ownerState[next];
        stateNow.Activate();
        stateName = next;
    }
    
    //状態遷移時の初期化のみを行う（スタート画面等で使用する）
    public void StartState (string next)
    {
        // No Deactivate runs here, and any reservation is left as it was.
        stateNow = ownerState[next];
        stateNow.Activate();
        stateName = next;
    }

    //State定数名から対応したStateObjを参照する
    public T_StateObj GetStateObj (string name)
    {
        return ownerState[name];
    }

    //現在の状態を返す
    public string GetStateNow ()
    {
        return stateName;
    }

    //遷移先予約の状態を返す
    public string GetNextState ()
    {
        return stateNext;
    }

    //遷移予約を行う
    public void SetNextState (string next)
    {
        stateNext = next;
    }
}
