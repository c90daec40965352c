/// <summary>
/// アルバムのキャラクター別の絵と立ち絵の表。
/// 絵の名前は先頭2文字を除いた部分が解放フラグ（SSF_AL～）になる。ムービーは"MOV"を含み_NNで終わる。
/// </summary>
public static class AlbumTable
{
    //キャラクターのタブ数
    public static readonly int CharaMax = 7;

    //キャラクターごとの絵のセット。[0]がサムネイル
    static readonly string[][][] albumList = new string[][][]
    {
        new string[][] { new string[] { "EV01_01" }, new string[] { "EV01_02", "EV01_03" }, new string[] { "BG_MOV_00" } },
        new string[][] { new string[] { "EV02_01" }, new string[] { "EV02_02", "EV02_03" } },
        new string[][] { new string[] { "EV03_01" }, new string[] { "EV03_02", "EV03_03" } },
        new string[][] { new string[] { "EV04_01" }, new string[] { "EV04_02", "EV04_03" } },
        new string[][] { new string[] { "EV05_01" }, new string[] { "EV05_02", "EV05_03" } },
        new string[][] { new string[] { "EV06_01" }, new string[] { "EV06_02", "EV06_03" } },
        new string[][] { new string[] { "EV07_01" }, new string[] { "EV07_02", "EV07_03" } },
    };

    //キャラクターごとに表示する立ち絵（空文字列は立ち絵なし）
    static readonly string[] charaFace = new string[] { "C01", "C02", "C03", "C04", "C05", "C06", "" };

    public static string[][] getAlbumList(int chara)
    {
        return albumList[chara];
    }

    public static string getCharaRandom(int chara)
    {
        return charaFace[chara];
    }

    //[0][0]キャラクター番号、[1]ポーズ、[2]表情。idxは0～12（10～12はキャラクター11のポーズ違い）
    public static string[][] getNameList(int idx)
    {
        return new string[][]
        {
            new string[] { (System.Math.Min(idx, 10) + 1).ToString("00") },
            new string[] { "01", "02" },
            new string[] { "01", "02", "03" },
        };
    }
}
