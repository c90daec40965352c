/*
 * Sets the text, font size and colours of a label and the position and colour of its spriteBase
 * background. Init, called from Start, must run before any setter other than SetText, because the
 * others use the cached components.
 */
using UnityEngine;
using UnityEngine.UI;

public class textController : MonoBehaviour
{
	public GameObject background;
	private spriteBase bgSprite;
	public GameObject textObject;
	private Text textTarget;
	/// <summary>
	/// This flag is never set, so Init repeats its lookups each call.
	/// </summary>
	private bool initDone = false;

	private void Start()
	{
		Init();
	}

	public void Init()
	{
		if (initDone)
		{
			return;
		}
		bgSprite = background.GetComponent<spriteBase>();
		textTarget = textObject.GetComponent<Text>();
	}

	public void SetPos( int x, int y)
	{
		bgSprite.SetPos( x, y );
	}

	public void SetLength( int length)
	{

	}

	public void SetFontSize( int size)
	{
		textTarget.fontSize = size;
	}
	public void SetTextColor( Color targetColor)
	{
		textTarget.color = targetColor;
	}

	public void SetTextAlpha( float alpha)
	{
		// Keeps the current RGB and replaces only the alpha. SetBGAlpha does the same for the
		// background.
		textTarget.color = new Color(textTarget.color.r, textTarget.color.g, textTarget.color.b, alpha);
	}

	public void SetText(string text)
	{
        // Fetches the Text again, so this works even before Init has run.
        textTarget = textObject.GetComponent<Text>();
        textTarget.text = text;
	}

	public void SetBGColor(Color targetColor)
	{
		bgSprite.color = targetColor;
	}

	public void SetBGAlpha( float alpha)
	{
		Color c = new Color(bgSprite.color.r, bgSprite.color.g, bgSprite.color.b, alpha);
		bgSprite.color = c;
	}

	public string getText()
	{
		return textTarget.text;
	}
}
