/*
 * Drives a scrollable flow-chart screen: a grid of FlowBlock cells shows one table from FlowData,
 * and a small sub map shows which table slot of the larger tableMaxX by tableMaxY grid is current.
 * OnEnable runs Init, which builds the cells once and picks the start slot, then Setup, which
 * fills every cell from the current table and redraws the day sprite and sub cursor. Each frame
 * inputWork turns touches, keys and the wheel into calls to inputWayKey. Plain arrows move the
 * cell cursor through moveCursor and SetMainCursor, while Ctrl, the wheel, the on-screen buttons
 * and sub-map clicks move the table slot through moveBlockIndex and Setup.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlowMap : MonoBehaviour
{
	public GameObject flowBlockPrefab;

	public GameObject mainMapBase;

	public GameObject mainCursor;

	public GameObject mainCursorPlateL;

	public GameObject mainCursorPlateR;

	public GameObject subMap;

	public GameObject subCursor;

	public GameObject subClickArea;

	public GameObject dayObj;

	public GameObject buttonUp;

	public GameObject buttonDown;

	public GameObject buttonLeft;

	public GameObject buttonRight;

	public List<Sprite> daySpriteList;

	/// <summary>
	/// One FlowBlock per main-map cell in row-major order, so index i is y * mapSizeX + x;
	/// inputWork and Setup both rely on this order.
	/// </summary>
	private List<FlowBlock> blockList = new List<FlowBlock>();

	private readonly int cellSize = 36;

	/// <summary>
	/// The Now and Last cursor pairs let SetMainCursor skip redrawing when the cursor has not
	/// moved.
	/// </summary>
	private int cursorNowX;

	private int cursorNowY;

	private int cursorLastX;

	private int cursorLastY;

	/// <summary>
	/// Slot of the shown table in FlowData's table grid; it also picks the day sprite and the sub
	/// cursor position.
	/// </summary>
	private int blockNowX;

	private int blockNowY;

	private readonly int subBaseX = -73;

	private readonly int subBaseY = 165;

	private readonly float subBlockSizeX = 36f;

	private readonly float subBlockSizeY = 36f;

	/// <summary>
	/// Screen-space origin and cell size of the sub-map click area, worked out once in Init.
	/// </summary>
	private float subCalcBaseX;

	private float subCalcBaseY;

	private float subCalcSizeX;

	private float subCalcSizeY;

	private void Init()
	{
		// Default start slot is (2, 0); in the scriptPlayer scene it becomes the slot holding the
		// current script, unless findBlockByName reports a negative coordinate.
		blockNowX = 2;
		blockNowY = 0;
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer")
		{
			FlowDataSub.findBlockByName(userDataUtil.now_script_name, out var x, out var y);
			if (x >= 0 && y >= 0)
			{
				blockNowX = x;
				blockNowY = y;
			}
		}
		// On a later enable only the start slot is reset; cells, cursor, button tweens and
		// click-area metrics are kept, and the endless tweens are not started a second time.
		if (blockList.Count > 0)
		{
			return;
		}
		for (int i = 0; i < FlowData.mapSizeY; i++)
		{
			for (int j = 0; j < FlowData.mapSizeX; j++)
			{
				GameObject block = Instantiate(flowBlockPrefab);
				block.name = j + "_" + i;
				block.transform.SetParent(mainMapBase.transform);
				// Rows run downward, so cell (2, 1) sits at (72, -36).
				block.transform.localPosition = new Vector2(j * cellSize, i * -1 * cellSize);
				blockList.Add(block.GetComponent<FlowBlock>());
			}
		}
		cursorNowX = 0;
		cursorNowY = 0;
		SetMainCursor();
		mainCursor.GetComponent<imageAnimation>().show(true);
		buttonUp.transform.DOLocalMoveY(buttonUp.transform.localPosition.y + 20f, 0.8f).SetLoops(-1).SetDelay(0.6f).SetEase(Ease.InCirc);
		buttonDown.transform.DOLocalMoveY(buttonDown.transform.localPosition.y - 20f, 0.8f).SetLoops(-1).SetDelay(0.6f)
			.SetEase(Ease.InCirc);
		buttonLeft.transform.DOLocalMoveX(buttonLeft.transform.localPosition.x - 20f, 0.8f).SetLoops(-1).SetDelay(0.6f)
			.SetEase(Ease.InCirc);
		buttonRight.transform.DOLocalMoveX(buttonRight.transform.localPosition.x + 20f, 0.8f).SetLoops(-1).SetDelay(0.6f)
			.SetEase(Ease.InCirc);
		RectTransform clickAreaRect = subClickArea.GetComponent<RectTransform>();
		// Subtracting half the size from the position gives the lower-left corner when the pivot
		// is centred, which is where Input.mousePosition is measured from.
		subCalcBaseX = subClickArea.transform.position.x - clickAreaRect.sizeDelta.x * 0.5f;
		subCalcBaseY = subClickArea.transform.position.y - clickAreaRect.sizeDelta.y * 0.5f;
		// The cell size keeps its fraction, so a 200-wide area over 6 columns gives 33.33 and a
		// click at the right edge stays in the last column.
		subCalcSizeX = clickAreaRect.sizeDelta.x / FlowData.tableMaxX;
		subCalcSizeY = clickAreaRect.sizeDelta.y / FlowData.tableMaxY;
	}

	private void OnEnable()
	{
		SystemSoundPlayer.playSystemVoice(60);
		Init();
		Setup();
	}

	private void Update()
	{
		inputWork();
	}

	private void inputWork()
	{
		if (SingletonMonoBehaviour<inputEvent>.Instance.isTouch())
		{
			for (int i = 0; i < blockList.Count; i++)
			{
				// There is no break, so when cells overlap the last hit wins.
				if (SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(blockList[i].gameObject))
				{
					// With 5 columns, index 7 gives column 2, row 1.
					cursorNowX = i % FlowData.mapSizeX;
					cursorNowY = i / FlowData.mapSizeX;
					SetMainCursor();
				}
			}
		}
		if (SingletonMonoBehaviour<inputEvent>.Instance.isTouch() && SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(subClickArea))
		{
			float x = Input.mousePosition.x - subCalcBaseX;
			float y = Input.mousePosition.y - subCalcBaseY;
			int column = (int)(x / subCalcSizeX);
			// Screen y grows upward while rows count downward; with 4 rows, a click in the bottom
			// quarter gives 0, which becomes row 3.
			int row = FlowData.tableMaxY - (int)(y / subCalcSizeY) - 1;
			// Passing the difference from the current slot makes moveBlockIndex land on the
			// clicked slot; clicking the current slot gives (0, 0) and does nothing.
			inputWayKey(column - blockNowX, row - blockNowY, ctrl: true);
		}
		bool pushUp = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP);
		bool pushDown = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN);
		bool pushLeft = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_LEFT);
		bool pushRight = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_RIGHT);
		bool pushEsc = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ESC);
		bool pushSpace = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_SPACE);
		bool pushBS = SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_BS);
		bool wheelUp = SingletonMonoBehaviour<inputEvent>.Instance.isMouseWheelUp();
		bool wheelDown = SingletonMonoBehaviour<inputEvent>.Instance.isMouseWheelDown();
		int dirX = 0;
		int dirY = 0;
		// Left beats right and up beats down when both are held; Ctrl moves the table instead of
		// the cursor.
		dirX += (pushLeft ? (-1) : (pushRight ? 1 : 0));
		dirY += (pushUp ? (-1) : (pushDown ? 1 : 0));
		inputWayKey(dirX, dirY, SingletonMonoBehaviour<inputEvent>.Instance.isCtrlPush());
		// At most one of these runs per frame, in the order Backspace, Esc, Space.
		if (pushBS)
		{
			clickInit();
		}
		else if (pushEsc)
		{
			clickEsc();
		}
		else if (pushSpace)
		{
			clickSpace();
		}
		// The wheel always moves the table vertically, never the cell cursor.
		if (wheelUp)
		{
			inputWayKey(0, -1, ctrl: true);
		}
		else if (wheelDown)
		{
			inputWayKey(0, 1, ctrl: true);
		}
	}

	public void clickUp()
	{
		inputWayKey(0, -1, ctrl: true);
	}

	public void clickDown()
	{
		inputWayKey(0, 1, ctrl: true);
	}

	public void clickLeft()
	{
		inputWayKey(-1, 0, ctrl: true);
	}

	public void clickRight()
	{
		inputWayKey(1, 0, ctrl: true);
	}

	public void inputWayKey(int dirX, int dirY, bool ctrl)
	{
		// With no direction there is no move and no sound.
		if (dirX != 0 || dirY != 0)
		{
			if (ctrl)
			{
				moveBlockIndex(dirX, dirY);
				Setup();
			}
			else
			{
				moveCursor(dirX, dirY);
				SetMainCursor();
			}
			SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
		}
	}

	private void SetMainCursor()
	{
		if (cursorNowX != cursorLastX || cursorNowY != cursorLastY)
		{
			mainCursor.transform.localPosition = new Vector2(cursorNowX * cellSize, cursorNowY * -1 * cellSize);
			// Indices are 1-based and ordered table row, table column, cell row, cell column.
			FlowData.ChapterTitleData chapterData = FlowData.getChapterData(blockNowY + 1, blockNowX + 1, cursorNowY + 1, cursorNowX + 1);
			mainCursorPlateL.SetActive(false);
			mainCursorPlateR.SetActive(false);
			if (chapterData != null)
			{
				string scriptName = chapterData.scriptName + ".AS";
				// A title plate shows only for a chapter already read or now playing; otherwise
				// both plates stay hidden.
				if (userDataUtil.isReaded(scriptName) || userDataUtil.now_script_name == scriptName)
				{
					if (chapterData.plateType == 1)
					{
						mainCursorPlateL.SetActive(true);
						mainCursorPlateL.GetComponent<ChapterPlate>().Setup(chapterData.titleName);
					}
					else
					{
						mainCursorPlateR.SetActive(true);
						mainCursorPlateR.GetComponent<ChapterPlate>().Setup(chapterData.titleName);
					}
				}
			}
			cursorLastX = cursorNowX;
			cursorLastY = cursorNowY;
		}
	}

	private void moveCursor(int dirX, int dirY)
	{
		cursorNowX += dirX;
		// Wrapping jumps to the opposite edge rather than using a modulo, so it gives the expected
		// cell only for steps that start inside the grid and move by one.
		if (cursorNowX >= FlowData.mapSizeX)
		{
			cursorNowX = 0;
		}
		else if (cursorNowX < 0)
		{
			cursorNowX = FlowData.mapSizeX - 1;
		}
		cursorNowY += dirY;
		if (cursorNowY >= FlowData.mapSizeY)
		{
			cursorNowY = 0;
		}
		else if (cursorNowY < 0)
		{
			cursorNowY = FlowData.mapSizeY - 1;
		}
	}

	private void moveBlockIndex(int dirX, int dirY)
	{
		blockNowX += dirX;
		// The same edge wrap applies to the table slot; sub-map click offsets always land inside
		// the range.
		if (blockNowX >= FlowData.tableMaxX)
		{
			blockNowX = 0;
		}
		else if (blockNowX < 0)
		{
			blockNowX = FlowData.tableMaxX - 1;
		}
		blockNowY += dirY;
		if (blockNowY >= FlowData.tableMaxY)
		{
			blockNowY = 0;
		}
		else if (blockNowY < 0)
		{
			blockNowY = FlowData.tableMaxY - 1;
		}
		// Empty table slots are skipped by stepping one slot on in the same direction, so each slot
		// along that line is tried in turn. If no slot along that path has a table, the recursion
		// never ends.
		if (FlowData.getTable(blockNowX, blockNowY) == null)
		{
			moveBlockIndex(System.Math.Sign(dirX), System.Math.Sign(dirY));
		}
	}

	public void Setup()
	{
		int[] table = FlowData.getTable(blockNowX, blockNowY);
		int dayIndex = 0;
		// Table rows 0-1 use day 0, 2-4 day 1, 5-6 day 2, 7-9 day 3 and 10 and up day 4, so
		// daySpriteList needs at least five entries.
		if (blockNowY >= 10)
		{
			dayIndex = 4;
		}
		else if (blockNowY >= 7)
		{
			dayIndex = 3;
		}
		else if (blockNowY >= 5)
		{
			dayIndex = 2;
		}
		else if (blockNowY >= 2)
		{
			dayIndex = 1;
		}
		string fileName = "flow_parts1";
		// The list supplies only the sprite name; the sprite shown comes from the localized
		// "flow_parts1" sheet.
		string name = daySpriteList[dayIndex].name;
		Sprite daySprite = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetMultiSpriteByName(fileName, name);
		dayObj.GetComponent<Image>().sprite = daySprite;
		// The table length must not exceed blockList.Count, or blockList[i] goes out of range.
		for (int i = 0; i < table.Length; i++)
		{
			int propertyX = i % FlowData.mapSizeX;
			int propertyY = i / FlowData.mapSizeX;
			blockList[i].Setup(table[i], blockNowX, blockNowY, propertyX, propertyY);
		}
		// For slot (2, 1) the sub cursor goes to (-73 + 72, 165 - 36) = (-1, 129).
		float x = subBaseX + blockNowX * subBlockSizeX;
		float y = subBaseY - blockNowY * subBlockSizeY;
		subCursor.transform.localPosition = new Vector2(x, y);
		// cursorNowX is never negative, so this forces SetMainCursor to redraw the plate for the
		// new table.
		cursorLastX = -1;
		SetMainCursor();
	}

	public void clickToTitle()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
		UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
	}

	public void clickToGame()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
		gameObject.SetActive(false);
		// Hides both this screen and its parent.
		gameObject.transform.parent.gameObject.SetActive(false);
	}

	public void clickSpace()
	{
		// In the scriptPlayer scene, Space returns to the game; elsewhere it goes to the title
		// scene.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer")
		{
			clickToGame();
		}
		else
		{
			clickToTitle();
		}
	}

	public void clickEsc()
	{
		SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CANCEL);
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer")
		{
			// In the scriptPlayer scene, only this object is hidden and the parent menu is reset
			// and kept; elsewhere Esc goes to the title through clickSpace.
			SingletonMonoBehaviour<GameMenuMode>.Instance.ResetMenu();
			gameObject.SetActive(false);
		}
		else
		{
			clickSpace();
		}
	}

	public void clickInit()
	{
		// Repeats Init's choice of start slot and redraws without rebuilding cells; the cell
		// cursor stays where it was.
		blockNowX = 2;
		blockNowY = 0;
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scriptPlayer")
		{
			FlowDataSub.findBlockByName(userDataUtil.now_script_name, out var x, out var y);
			if (x >= 0 && y >= 0)
			{
				blockNowX = x;
				blockNowY = y;
			}
		}
		Setup();
	}
}
