/*
 * Runs an options screen of ten rows, each a dot range or a two-way switch, and writes the changed
 * values into userDataUtil.optionSaveData. OnEnable loads the saved values into the rows with
 * ShowSaveData and selects row 0. Each frame Update follows the row the mouse or the up and down
 * keys select, writes back only that row's value, applies sound settings at once and highlights
 * the block the row belongs to. The Restore methods and SetDefault reset parts of the save data
 * and reload the rows, and EndAndSave hands everything to userDataUtil.saveOption.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainOption : MonoBehaviour
{
	/// <summary>
	/// Row order is fixed: 0 text interval, 1 key skip, 2 skip, 3 second text interval, 4 keyword
	/// colour, 5 sound type, 6 voice, 7 BGM, 8 SE, 9 vibration. Each row's component must match the
	/// type that Update and ShowSaveData fetch for its index.
	/// </summary>
	public List<GameObject> optionList = new List<GameObject>();

	public GameObject block1;

	public GameObject block2;

	public GameObject block3;

	public GameObject optionGroup;

	public GameObject noTextInterval;

	public GameObject soundSetting2Obj;

	public GameObject infobarObj;

	public GameObject detailSettingButton;

	/// <summary>
	/// Keeps its value across enables; GetLastSelect exposes it.
	/// </summary>
	private int lastSelect;

	private int SoundType = 1;

	private int BGMVolumeLV = 9;

	private int SEVolumeLV = 9;

	private int VoiceVolumeLV = 9;

	private void OnEnable()
	{
		optionGroup.GetComponent<ButtonGroup>().SetMouseOnCallBack(SetSelect);
		ShowSaveData();
		// lastSelect keeps its old value, so if it is already 0 this call sets no voice or info
		// text.
		SetSelect(0);
	}

	private void Update()
	{
		// While inputEvent.stopUpdate is set, the screen ignores all input and writes nothing.
		if (inputEvent.stopUpdate)
		{
			return;
		}
		int enabledIndex = -1;
		// If several rows report enabled, the last one wins.
		for (int i = 0; i < optionList.Count; i++)
		{
			if (CheckSelect(i))
			{
				enabledIndex = i;
			}
		}
		if (enabledIndex >= 0)
		{
			SetSelect(enabledIndex);
		}
		// The cursor sound plays even when SetSelect clamps the move at the first or last row.
		if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_UP))
		{
			SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
			SetSelect(lastSelect - 1);
		}
		else if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_DOWN))
		{
			SystemSoundPlayer.playSystemSe(SystemSoundPlayer.SYS_SE.CURSOR);
			SetSelect(lastSelect + 1);
		}
		// The detail button is hidden every frame and shown again only while row 6 is selected.
		detailSettingButton.SetActive(false);
		// Only the selected row is written back each frame; other rows keep their stored values
		// until selected.
		if (lastSelect == 0)
		{
			bool notextinterval = false;
			int textintervalLV = 0;
			int selected = optionList[0].GetComponent<OptionSelectDotRange>().selected;
			// Dot 5 means no interval: it is stored as level 4 plus the notextinterval flag, and
			// ShowSaveData turns the flag back into dot 5.
			if (selected == 5)
			{
				notextinterval = true;
				textintervalLV = 4;
			}
			else
			{
				textintervalLV = selected;
			}
			userDataUtil.optionSaveData.textintervalLV = textintervalLV;
			userDataUtil.optionSaveData.notextinterval = notextinterval;
		}
		else if (lastSelect == 1)
		{
			userDataUtil.optionSaveData.keySkipType = optionList[1].GetComponent<OptionSelectSwitch>().selected;
		}
		else if (lastSelect == 2)
		{
			userDataUtil.optionSaveData.skipType = optionList[2].GetComponent<OptionSelectSwitch>().selected;
		}
		else if (lastSelect == 3)
		{
			userDataUtil.optionSaveData.textinterval2LV = optionList[3].GetComponent<OptionSelectDotRange>().selected;
		}
		else if (lastSelect == 4)
		{
			// Switch position 0 means on, as for vibration below.
			userDataUtil.optionSaveData.changeKeywordColor = optionList[4].GetComponent<OptionSelectSwitch>().selected == 0;
		}
		if (lastSelect == 5)
		{
			int soundType = optionList[5].GetComponent<OptionSelectSwitch>().selected;
			userDataUtil.optionSaveData.SoundType = soundType;
			// The speaker mode is applied while the row is selected, not only on save.
			SetSoundType(soundType);
		}
		else if (lastSelect == 6)
		{
			detailSettingButton.SetActive(true);
			// Enter, or a touch on soundSetting2Obj, sets OptionDialog.changePage to request the
			// detail page.
			if (SingletonMonoBehaviour<inputEvent>.Instance.isKeyEvent(inputEvent.KEY_EVENT.PUSH_ENTER))
			{
				OptionDialog.changePage = true;
			}
			if (SingletonMonoBehaviour<inputEvent>.Instance.isMouseInGameObject(soundSetting2Obj) && SingletonMonoBehaviour<inputEvent>.Instance.isTouch())
			{
				OptionDialog.changePage = true;
			}
			// Dot n gives volume (n + 1) * 0.1, so dot 0 is 0.1 and dot 9 is 1.0; this formula
			// never yields zero.
			float voiceVolume = (optionList[6].GetComponent<OptionSelectDotRange>().selected + 1) * 0.1f;
			SingletonMonoBehaviour<SoundManager>.Instance.SetVoiceVolume(voiceVolume);
			userDataUtil.optionSaveData.VoiceVolumeLV = optionList[6].GetComponent<OptionSelectDotRange>().selected;
		}
		else if (lastSelect == 7)
		{
			float bgmVolume = (optionList[7].GetComponent<OptionSelectDotRange>().selected + 1) * 0.1f;
			SingletonMonoBehaviour<SoundManager>.Instance.SetBGMVolume(bgmVolume);
			userDataUtil.optionSaveData.BGMVolumeLV = optionList[7].GetComponent<OptionSelectDotRange>().selected;
		}
		else if (lastSelect == 8)
		{
			float seVolume = (optionList[8].GetComponent<OptionSelectDotRange>().selected + 1) * 0.1f;
			SingletonMonoBehaviour<SoundManager>.Instance.SetSEVolume(seVolume);
			userDataUtil.optionSaveData.SEVolumeLV = optionList[8].GetComponent<OptionSelectDotRange>().selected;
		}
		else if (lastSelect == 9)
		{
			int vibration = optionList[9].GetComponent<OptionSelectSwitch>().selected;
			userDataUtil.optionSaveData.isVibrationEnable = vibration == 0;
		}
		// Rows 0-4 light block1, rows 5-8 block2 and row 9 block3; the other blocks are dimmed to
		// half alpha.
		if (lastSelect < 5)
		{
			block1.GetComponent<Image>().color = Color.white;
			block2.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			block3.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
		}
		else if (lastSelect < 9)
		{
			block1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			block2.GetComponent<Image>().color = Color.white;
			block3.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
		}
		else
		{
			block1.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			block2.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
			block3.GetComponent<Image>().color = Color.white;
		}
	}

	private bool CheckSelect(int index)
	{
		return optionList[index].GetComponent<OptionSelectBase>().isEnable();
	}

	private void SetSelect(int index)
	{
		// Clamps to the list, so -1 becomes 0 and, with ten rows, 10 becomes 9.
		if (index >= optionList.Count)
		{
			index = optionList.Count - 1;
		}
		if (index < 0)
		{
			index = 0;
		}
		// The system voice (20 plus the index) and the info text change only when the selection
		// changes.
		if (lastSelect != index)
		{
			if (index == 0)
			{
				SystemSoundPlayer.playSystemVoice(20);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.TEXT_OPTION_INFO_MESSAGE1);
			}
			else if (index == 1)
			{
				SystemSoundPlayer.playSystemVoice(21);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.TEXT_OPTION_INFO_MESSAGE2);
			}
			else if (index == 2)
			{
				SystemSoundPlayer.playSystemVoice(22);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.TEXT_OPTION_INFO_MESSAGE3);
			}
			else if (index == 3)
			{
				SystemSoundPlayer.playSystemVoice(23);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.TEXT_OPTION_INFO_MESSAGE4);
			}
			else if (index == 4)
			{
				SystemSoundPlayer.playSystemVoice(24);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.TEXT_OPTION_INFO_MESSAGE5);
			}
			else if (index == 5)
			{
				SystemSoundPlayer.playSystemVoice(25);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SOUND_OPTION_INFO_MESSAGE1);
			}
			else if (index == 6)
			{
				SystemSoundPlayer.playSystemVoice(26);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SOUND_OPTION_INFO_MESSAGE2);
			}
			else if (index == 7)
			{
				SystemSoundPlayer.playSystemVoice(27);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SOUND_OPTION_INFO_MESSAGE3);
			}
			else if (index == 8)
			{
				SystemSoundPlayer.playSystemVoice(28);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SOUND_OPTION_INFO_MESSAGE4);
			}
			else if (index == 9)
			{
				SystemSoundPlayer.playSystemVoice(29);
				infobarObj.GetComponent<Inforbar>().SetInfoText(MessageDialog.SHOCK_OPTION_INFO_MESSAGE1);
			}
		}
		// Afterwards exactly one row is enabled, which is what CheckSelect finds on the next
		// frame.
		for (int i = 0; i < optionList.Count; i++)
		{
			optionList[i].GetComponent<OptionSelectBase>().SetEnable(false);
		}
		optionList[index].GetComponent<OptionSelectBase>().SetEnable(true);
		lastSelect = index;
	}

	private void ShowSaveData()
	{
		SoundType = userDataUtil.optionSaveData.SoundType;
		BGMVolumeLV = userDataUtil.optionSaveData.BGMVolumeLV;
		SEVolumeLV = userDataUtil.optionSaveData.SEVolumeLV;
		VoiceVolumeLV = userDataUtil.optionSaveData.VoiceVolumeLV;
		// Writes 5 into the save data so the dot shows the no-interval position; Update converts
		// it back to level 4 plus the flag when that row is written.
		if (userDataUtil.optionSaveData.notextinterval)
		{
			userDataUtil.optionSaveData.textintervalLV = 5;
		}
		optionList[0].GetComponent<OptionSelectDotRange>().SetDot(userDataUtil.optionSaveData.textintervalLV);
		optionList[1].GetComponent<OptionSelectSwitch>().SetOption(userDataUtil.optionSaveData.keySkipType);
		optionList[2].GetComponent<OptionSelectSwitch>().SetOption(userDataUtil.optionSaveData.skipType);
		optionList[3].GetComponent<OptionSelectDotRange>().SetDot(userDataUtil.optionSaveData.textinterval2LV);
		optionList[4].GetComponent<OptionSelectSwitch>().SetOption(userDataUtil.optionSaveData.changeKeywordColor ? 0 : 1);
		optionList[5].GetComponent<OptionSelectSwitch>().SetOption(userDataUtil.optionSaveData.SoundType);
		optionList[6].GetComponent<OptionSelectDotRange>().SetDot(userDataUtil.optionSaveData.VoiceVolumeLV);
		optionList[7].GetComponent<OptionSelectDotRange>().SetDot(userDataUtil.optionSaveData.BGMVolumeLV);
		optionList[8].GetComponent<OptionSelectDotRange>().SetDot(userDataUtil.optionSaveData.SEVolumeLV);
		optionList[9].GetComponent<OptionSelectSwitch>().SetOption(userDataUtil.optionSaveData.isVibrationEnable ? 0 : 1);
	}

	public void SetDefault()
	{
		// Replaces the whole options object, resetting every row at once.
		userDataUtil.optionSaveData = new userDataUtil.OptionData();
		ShowSaveData();
	}

	public void RestoreTextDefault()
	{
		// A fresh OptionData supplies the defaults; some fields reset here have no row on this
		// screen.
		userDataUtil.OptionData defaultData = new userDataUtil.OptionData();
		userDataUtil.optionSaveData.skipType = defaultData.skipType;
		userDataUtil.optionSaveData.keySkipType = defaultData.keySkipType;
		userDataUtil.optionSaveData.alarmType = defaultData.alarmType;
		userDataUtil.optionSaveData.textintervalLV = defaultData.textintervalLV;
		userDataUtil.optionSaveData.textinterval2LV = defaultData.textinterval2LV;
		userDataUtil.optionSaveData.readedAll = defaultData.readedAll;
		userDataUtil.optionSaveData.notextinterval = defaultData.notextinterval;
		userDataUtil.optionSaveData.changeTextColor = defaultData.changeTextColor;
		userDataUtil.optionSaveData.changeKeywordColor = defaultData.changeKeywordColor;
		userDataUtil.optionSaveData.textColor = defaultData.textColor;
		userDataUtil.optionSaveData.keywordColorTag = defaultData.keywordColorTag;
		ShowSaveData();
	}

	public void RestoreSoundDefault()
	{
		userDataUtil.OptionData defaultData = new userDataUtil.OptionData();
		userDataUtil.optionSaveData.SoundType = defaultData.SoundType;
		userDataUtil.optionSaveData.BGMVolumeLV = defaultData.BGMVolumeLV;
		userDataUtil.optionSaveData.SEVolumeLV = defaultData.SEVolumeLV;
		userDataUtil.optionSaveData.VoiceVolumeLV = defaultData.VoiceVolumeLV;
		userDataUtil.optionSaveData.CharaVoice = defaultData.CharaVoice;
		userDataUtil.optionSaveData.SystemVoiceType = defaultData.SystemVoiceType;
		userDataUtil.optionSaveData.isBGMSoftWhenVoicePlaying = defaultData.isBGMSoftWhenVoicePlaying;
		userDataUtil.optionSaveData.isHideWindowWhenVoicePlaying = defaultData.isHideWindowWhenVoicePlaying;
		// Speaker mode and volumes are applied here because Update applies only the selected row.
		ShowSaveData();
		SetSoundType(userDataUtil.optionSaveData.SoundType);
		float volume = 0f;
		volume = (optionList[6].GetComponent<OptionSelectDotRange>().selected + 1) * 0.1f;
		SingletonMonoBehaviour<SoundManager>.Instance.SetVoiceVolume(volume);
		volume = (optionList[7].GetComponent<OptionSelectDotRange>().selected + 1) * 0.1f;
		SingletonMonoBehaviour<SoundManager>.Instance.SetBGMVolume(volume);
		volume = (optionList[8].GetComponent<OptionSelectDotRange>().selected + 1) * 0.1f;
		SingletonMonoBehaviour<SoundManager>.Instance.SetSEVolume(volume);
	}

	public void RestoreControllerDefault()
	{
		userDataUtil.OptionData defaultData = new userDataUtil.OptionData();
		userDataUtil.optionSaveData.isVibrationEnable = defaultData.isVibrationEnable;
		ShowSaveData();
	}

	public int GetLastSelect()
	{
		return lastSelect;
	}

	public void EndAndSave()
	{
		// Values changed in Update live only in userDataUtil.optionSaveData until this is called.
		userDataUtil.saveOption();
	}

	private void SetSoundType(int type)
	{
		// Type 0 selects mono; any other value selects stereo.
		bool changed = false;
		if (type == 0)
		{
			if (AudioSettings.speakerMode != AudioSpeakerMode.Mono)
			{
				AudioSettings.speakerMode = AudioSpeakerMode.Mono;
				changed = true;
			}
		}
		else if (AudioSettings.speakerMode != AudioSpeakerMode.Stereo)
		{
			AudioSettings.speakerMode = AudioSpeakerMode.Stereo;
			changed = true;
		}
		// Update calls this every frame while row 5 is selected, so BGM is replayed only when the
		// mode actually changed.
		if (changed)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.ReplayBGM();
		}
	}
}
