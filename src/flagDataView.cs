/*
 * Debug panel that copies flag text from userDataUtil.getAllFlag into five Text components and
 * shows or hides a view object.
 */
using UnityEngine;
using UnityEngine.UI;

public class flagDataView : MonoBehaviour
{
    public GameObject textobj;
    public GameObject textobj2;
    public GameObject textobj3;
    public GameObject textobj4;
    public GameObject textobj5;
    public GameObject view;
    void Start()
    {

    }

    void Update()
    {

    }

    public void SwitchOnOff()
    {
        // Refreshes the texts before toggling, so they are current whenever the panel opens.
        showSaveFlag();
        view.SetActive(!view.activeSelf);
    }

    public bool isOn()
    {
    
        return view.activeSelf;
    }

    public void showSaveFlag()
    {
        string text = "";
        string text2 = "";
        string text3 = "";
        string text4 = "";
        string text5 = "";
                
        userDataUtil.getAllFlag(ref text, ref text2, ref text3, ref text4, ref text5);

        // Each textobj needs a Text component. Otherwise GetComponent returns null and the
        // assignment throws NullReferenceException.
        this.textobj.GetComponent<Text>().text = text;
        this.textobj2.GetComponent<Text>().text = text2;
        this.textobj3.GetComponent<Text>().text = text3;
        this.textobj4.GetComponent<Text>().text = text4;
        this.textobj5.GetComponent<Text>().text = text5;
    }
}
