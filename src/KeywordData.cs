/*
 * Serves the keyword list for the current language: each lookup first calls
 * ReloadLocalizedKeywordData, which rebuilds the shared keywords array only when the language
 * index differs from loadedLanguage, then filters or searches that array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public static partial class KeywordData
{
	//用語の一覧（言語ごとにCreateKeywordData_xxで作り直す）
	static KeywordSingle[] keywords;

	//グループ名の一覧
	public static string[] groupTextList;

	//読み込み済みの言語（-1は未読み込み）
	static int loadedLanguage = -1;

	public static List<KeywordSingle> getKeywordData(int group)
	{
		ReloadLocalizedKeywordData();

		List<KeywordSingle> data = new List<KeywordSingle>();
		for (int i = 0; i < keywords.Length; i++)
		{
			// Group 0 is a special filter that collects entries whose stored keyword state is 0
			// instead of matching groupIndex.
			if (group == 0)
			{
				if (userDataUtil.getKeywordState(keywords[i].indexKey) == 0)
				{
					data.Add(keywords[i]);
				}
			}
			else
			{
				if (keywords[i].groupIndex == group)
				{
					data.Add(keywords[i]);
				}
			}
		}
		return data;
	}

	public static KeywordSingle getKeywordDataOne(int group, int index)
	{
		ReloadLocalizedKeywordData();

		// The filtered list is rebuilt on every call, and an index past its end throws
		// ArgumentOutOfRangeException.
		return getKeywordData(group)[index];
	}

	// キーワードを返します（カテゴリはなしでKeywordIDで開く）
	public static KeywordSingle getKeywordDataOneByID(string id)
	{
		ReloadLocalizedKeywordData();

		for (int i = 0; i < keywords.Length; i++)
		{
			if (keywords[i].indexKey == id)
			{
				return keywords[i];
			}
		}
		// Reached when no indexKey matches id.
		return null;
	}

	public static KeywordSingle[] getKeywordDataAll()
	{
		ReloadLocalizedKeywordData();

		// Returns the shared array itself, so a caller's changes affect every later lookup.
		return keywords;
	}


	public static void ReloadLocalizedKeywordData()
	{
		int nowLanguage = SingletonMonoBehaviour<LocalizedAssetMgr>.Instance.GetLanguageIndexNow();
		if (nowLanguage == loadedLanguage) return;

		switch ((LocalizedAssetMgr.eLanguage)nowLanguage)
		{
			case LocalizedAssetMgr.eLanguage.ja_jp:
				CreateKeywordData_jp();
				break;
			case LocalizedAssetMgr.eLanguage.en_us:
				CreateKeywordData_us();
				break;
			case LocalizedAssetMgr.eLanguage.zh_cn:
				CreateKeywordData_cn();
				break;
			case LocalizedAssetMgr.eLanguage.zh_tw:
				CreateKeywordData_tw();
				break;
		}
		// Recorded even when no case matched, so that language skips rebuilding on later calls.
		loadedLanguage = nowLanguage;
	}
}
