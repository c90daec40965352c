using System;

public static partial class KeywordData
{
	static void CreateKeywordData_tw()
	{
		KeywordData.groupTextList = new string[]
		{
			"【 最新出現的詞語 】",
			"【 A 】",
			"【 KA 】",
			"【 SA 】",
			"【 TA 】",
			"【 NA 】",
			"【 HA 】",
			"【 MA 】",
			"【 YA 】",
			"【 RA 】",
			"【 WA 】"
		};
		KeywordData.keywords = new KeywordData.KeywordSingle[]
		{
			new KeywordData.KeywordSingle("用語辭典", "――", 8, "YOUGO_Y_08", "這個列表。\n解說故事中以不同顏色\n顯示的詞語。")
		};
	}
}
