using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DontDestroyOnLoadBase : MonoBehaviour
{
    static public DontDestroyOnLoadBase V;

    //==============================================
    //変数
    //==============================================
    bool isMsgReceived;

    /// <summary>
    /// V always points to the last instance whose Start ran, and that instance's object survives
    /// scene loads.
    /// </summary>
    void Start()
    {
        V = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
    }
}
