using System;

public static partial class KeywordData
{
	static void CreateKeywordData_jp()
	{
		KeywordData.groupTextList = new string[]
		{
			"【 新しい用語 】",
			"【 あ 】",
			"【 か 】",
			"【 さ 】",
			"【 た 】",
			"【 な 】",
			"【 は 】",
			"【 ま 】",
			"【 や 】",
			"【 ら 】",
			"【 わ 】"
		};
		KeywordData.keywords = new KeywordData.KeywordSingle[]
		{
			new KeywordData.KeywordSingle("用語辞典", "ようごじてん", 8, "YOUGO_Y_08", "この一覧のこと。\n本編で色の変わった用語を\n解説する。")
		};
	}
}
