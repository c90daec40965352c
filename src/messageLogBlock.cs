using UnityEngine;
using UnityEngine.UI;

public class messageLogBlock : MonoBehaviour
{
    public GameObject text;
    public GameObject selector;

    public string voiceName;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetSelect(bool flag)
	{
		selector.SetActive(flag);
	}

    public void Setup(string name,string message)
    {
        string logMessage = "";

        // An empty name adds no name line.
        if (name != "")
        {
            logMessage = "<color=#fff200>" + name + "</color>\n"; 
        }

        logMessage += message;

        text.GetComponent<Text>().text = logMessage;
        
        int count = 0;
        for (int i = 0; i < logMessage.Length; i++)
        {
            if (logMessage[i] == '\n')
            {
                count++;
            }
        }

        // The height is 44 per line, one more than the line breaks. A name plus a one-line message
        // has one break and gets 88.
        int value = (count + 1) * 44;
        GetComponent<RectTransform>().sizeDelta = new Vector2(1000, value);
        
        // Setup clears the voice; messageLog assigns it afterwards.
        voiceName = "";
    }

	public void click()
	{
		if (voiceName != "")
		{
			SoundManager.Instance.PlayVoice(voiceName, false);
		}

	}

}
