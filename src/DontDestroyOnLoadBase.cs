using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DontDestroyOnLoadBase : MonoBehaviour
{
    static public DontDestroyOnLoadBase Instance;

    //==============================================
    //変数
    //==============================================
    bool isMsgReceived;

    /// <summary>
    /// Instance always points to the last instance whose Start ran, and that instance's object
    /// survives scene loads.
    /// </summary>
    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
    }
}
