/// <summary>
/// Holds four static string arrays of titles, one per language: Japanese, US English, simplified
/// Chinese and traditional Chinese. Nothing in this class selects or reads them, so callers index
/// an array directly. The entries follow the same order in every array, so one index names the same
/// title in each language, and a title has to be added or removed at the same position in all four
/// arrays together. The fields are public, static and not readonly, so any code can replace a whole
/// array or overwrite one entry, and every later reader sees that change.
/// </summary>
public static class savedataTitleList
{
	/// <summary>
	/// Japanese titles. Position is the only key: code that reads an entry by index gets whatever
	/// string sits at that slot now. Inserting or deleting an entry anywhere before the end shifts
	/// every later title by one, while appending after the last group leaves all existing indexes
	/// unchanged. The trailing comma after the final entry is accepted by C# array initializers and
	/// adds no element, so new lines can be appended without touching the line above. Line breaks
	/// inside the initializer carry no meaning; only the comma-separated order sets each index.
	/// </summary>
	public static string[]	titleList_jp	= {"それは物語の予兆", "黄昏の車窓から", "夜色の人", "はじめの一歩", "誰かの写真", "さかきの宿", "天ぷらぷらぷら", "ふやふや", "友あり遠方より電話来る", "暗い森を抜けるとそこは", "電話が来たりて笑われる", "謎の人物の影", "タソガレ", "最終バスに乗って", "長いトンネルを抜けるとそこは", "お化け屋敷に光る目", "大家と店子とお稲荷様", "わたしのきずあと", "時差ですか", "饅頭恐いと王子の狐", "銀しゃりしゃりしゃり", "夢で見た景色", "堪忍袋再生中", "槐夢・夏の終わり", "幻視行", "ハシラトケイ", "縁樹の導き", "バス待ち最大小一時間", "なんでこんなところに？", "雨のにおい", "オハシラサマ", "犬と猿", "ネバイイト", "今日の予定は？", "備え在れば憂いなし？", "少年と鬼の木", "意外なつながり", "月と花", "鬼の成り立ち", "ラクジツ", "贄の血", "千客万来の夜", "そして誰もいなくなった", "帰着・夏の終わり", "兵法の要は兵糧にあり", "温泉でばったり", "街角でばったり", "車種はクロカン・名前は赤兎", "万歳文化革命", "待ちぼうけ", "買い物帰りのお嬢さん", "カレイド", "生還おめでとう", "生活向上計画", "雨と共にきたる", "ジョーカー", "ナクシタヒ", "蛇と蝶", "シシャ", "蛇と蝶と狐", "吸血鬼", "無銭乗車？", "挫北・夏の終わり", "狭間の道行", "隠れ鬼", "雫", "跌墜", "テンショウ", "宿替え", "いちおう鍋物？", "食事の後は", "ユメイさんはお留守番", "烏合", "残夢・夏の終わり", "赤い空白", "ポルターガイスト", "鬼影", "長者の屋敷", "不法侵入？", "ご挨拶", "もう一泊", "元の鞘", "保護者の目", "甘い午後のひととき", "時間的にはもうすぐ明日", "赤い縛め", "四枚のお札", "叩かれた扉", "魂削り", "不死の薬", "坂の向こうに", "白花", "命つなぐ手", "体力の限界", "リカオーン", "わたしの今後の身の振り方", "そこが肝ですから", "七星を踏む護法のもの", "手には包丁・釜戸に炎", "栄華の花と悠久の月"
												,"観月の民","千年の記憶Ⅰ・竹林の長者の姫","千年の記憶Ⅱ・長らの集い","千年の記憶Ⅲ・黙示録","千年の記憶Ⅳ・封じの鬼の木","ゆめのまにま",
												"丹塗矢", "朝の仇を昼に討て", "蛇神の影", "経観塚郷土資料館", "経観塚に伝わる昔話","カガメ","良月","いわくの鏡","サクヤさんの腐れ縁","サクヤさん料理中","夏夜に咲く花","お花を摘みに参ります？","座礁・難破","コドク","やりたい放題好き放題",
												"蛇の神の使い", "言霊の継承", "泡沫", "望", "影見", "陰陽の血", "神隠しのこと",
												"パンドラⅠ´", "二重箱の底で", "月に叢雲", "鏡開き", "光は風に", "とりこのあさ", "カゴノナカ", "ラクヨウ",
												"蔵にしまわれていたもの",//ep4
												"パンドラⅠ","パンドラⅡ","パンドラⅢ", "ゆめうつつ", "回帰",//ep5first + ep5
												"パノプテース", "始末のこと", "蛍の多く", "浄玻璃Ｆ", "寝顔を見られて", "指切り", "閑暇な午後", "備えなければ憂いあり", "シマイ",//ep5
												"剣・鏡・魂", "血海", "修羅", "鬼と鬼切り", "ひとつのゆめ",//ep6futago
												"歓迎の心は掃除から", "赤い導き", "朔の夜", "溶ける花びら", "陰る日向", "封じの綻び", "鏡の鬼",//ep6
												"積極攻勢", "二度目の忘却", "言霊の神","尻尾が弱点？", "封じの柱の儀", "漂白夢",//ep6finale
												"此岸と彼岸", "彼岸の花をつかまえて", "くらやみのまゆ", "闇を越えて射す光","浄玻璃Ｔ", "覚醒",//another_epilogue
												"一片の残花", "赤い絆", "代わりの柱","白花の咲く頃に", "転地療養？",//ep4+
												"燃える磐座","途切れた糸・夏の終わりまで","揺るがずの星","鬼切りと鬼","赤い維斗",//ep7
												"爽やかな立ち風","大切なひと","封じの綻び・急転直下","朱い鬼神","鬼哭変",//ep8
												"散り行く花びら","鬼切りの鬼","凍てる孤月",//pro010
												"月の蝕み","月を喰らうもの","ついのときまで","道を阻むもの",//heishi
												"死闘","朔夜","月へ向かう蝶","満開の花",//100kijitsu
	};

	public static string[]	titleList_us	= {"That was the omen for the tale", "Glimpse of the evening from the window", "Stranger in the night", "The very first step",
												"Photograph of somebody", "Sakaki Inn", "The wobbly tempura", "Fuya fuya", "Call from a friend from afar", "Through the dark forest and what awaits beyond...", "A phone call came, and I became a laughing stock.",
												"The shadow of an unknown person", "At dusk", "Take the last bus", "What awaits me after that long, long tunnel...", "Eyes that glow in the dark haunted house",
												"The landlady, the tenant and the fox", "My scar", "Jet lag?", "Manjuu Terror and Prince's Fox", "Snowy white rice", "The scenery from my dream",
												"Tolerance meter resetting", "The dream - The end of summer", "A journey of mirage", "The pillar and Kei", "Guidance of the tree of fate",
												"A bus that takes an hour to come ", "What brought you here?", "The scent of rain", "Ohashira-sama", "The dog and the ape", "Sticky thread", "What have you planned for today?",
												"Better safe than sorry", "The youth and the tree of demon", "An unexpected connection", "The moon and the flowers", "The origins of oni", "Encounter with oni", "Nie no Chi",
												"A night of many visitors", "And then, everyone just vanished.", "The return - The end of summer", "The key to success in war lies in rations", "Go and relax at the hot spring",
												"Take a rest by the road", "The cross-country 4WD by the name of Red Hare", "Long live the Industrial Revolution", "Gather ye rosebuds while ye may",
												"The girl who have come back from shopping", "The decrepit well", "Making it back alive", "Project of quality of life improvements", "In with the rain", "Joker", "The day that was taken away",
												"The Snake and the Butterfly", "The Dead", "The Snake, the Butterfly and the Fox", "Vampires", "A free ride?", "Defeat - The end of summer\u3000", "Down the road by the ravine", "Kakure oni", "Droplet of dew", "Falling Down",
												"Divine inspiration", "A change of lodgings", "Basically a hot pot?", "And after dinner...", "Yumei-san stays home", "Rendezvous", "Remnant of a dream - The end of summer", "The red void", "Paranormal activity", "Shadow of oni",
												"Noble’s mansion", "Unlawful invasion?", "Salutations", "One more night", "Reconciliation", "The guardian’s eyes", "Enjoying a pleasant afternoon", "It’s almost time for tomorrow to come",
												"The crimson shackle", "The four charms", "A knock on the door", "Soul Nullification", "Elixir of immortality", "On the other side of the mountain slope", "Hakuka", "Hand connects lives", "Totally spent", "Feral hound",
												"Life from this point onward", "It’s gotta be liver!", "The guardian that crosses seven stars", "Kitchen knife in hand, fire in the stove", "Flower that blossoms and moon of perpetuity",
												"Mizuki Tribe", "Memories of a millenniumⅠ", "Memories of a millenniumⅡ", "Memories of a millenniumⅢ", "Memories of a millenniumⅣ", "Always in the dream",
												"Ninuriya","Saving the vengeance of morning’s betrayal till noon", "Shadow of the serpent god", "Hemizuka Regional History Museum", "Hemizuka and the story passed down from history","KAGAME","The Kind Moon","The mirror of suspicion",
												"The ill-fate of Sakuya-san","Sakuya in the middle of cooking","Flowers that bloom in the summer night","Shall we go pick some flowers?","Running aground - Shipwreck \u3000","Loneliness","Do as the heart says",
												"Apostle of the Snake God", "Successor of kotodama", "Bubbles", "Nozomi", "Mikage", "Blood of Ying and Yang", "The mysterious missing cases",
												"PandoraⅠ","At the bottom of the double-layered box\u3000","Clouds blocking the moon","Open mirror","Becoming the wind","A captive’s morning","In the basket","Falling leaves",
												"Something that’s placed in the warehouse",//ep4
												"PandoraⅠ","PandoraⅡ","PandoraⅢ","Dream and reality","Coming back",//ep5
												"Argos","Handling","Many fireflies","Mirror of retribution F","My sleeping face was seen","Pinky swear","An afternoon of leisure","Be prepared, don't be afraid.","The end",//ep5
												"Sword and Mirror","Barrier","Shura","The Oni and the Onikiri","Just a dream",//ep6futago
												"Cleaning","Guidance of Blood","Night of new moon","Melt flower petals","Dimmed sunshine","Weakness in the seal","Vampire in the mirror",//ep6
												"Active offensive","Forgot twice","God of Kotodama","The tail is its weakness?","Ritual of Ohashira Seal","Bleach dream",//ep6finale
												"The shore over here and the shore over there","Catching Higanbana","Cocoon of darkness","The light across the darkness","Mirror of retribution T","Awaken",//another_epilogue
												"The petal that remains\u3000","Bondage of blood","Alternative okashira","When white flowers bloom","Projections",//ep4+
												"The Burning Iwakura","The broken string - till the end of summer","Star without wobble","The Onikiri and the Oni","Crimson Ito",//ep7
												"Refreshing wind that caresses","Important people","Weakness in the seal","Crimson Oni God","Turning of Oni Cry",//ep8
												"Wilted petals","Demon of demon slayer","The dying moon",//pro010
												"Lunar eclipse","Thing that eats the moon","Till that moment comes","Thing that block the way",//heishi
												"Death match","Night of new moon","Moon-bound butterflies","Flowers in full bloom",//100kijitsu
	};

	public static string[]	titleList_cn	= {"那是物语的预兆", "从黄昏的车窗", "夜色之人", "最初的一步",
												"某人的照片", "坂木旅馆", "天麸罗摇摇晃晃", "呼喵呼喵", "有朋自远方打电话来", "穿过黑暗的森林后，那里是……", "电话打来，然后被取笑了",
												"谜之人物的影子", "黄昏", "坐上最后一班公交车", "穿过长长的隧道后，那里是……", "在鬼屋的黑暗中发光的眼睛",
												"房东与房客与狐狸大人", "我的伤痕", "时差吗？", "馒头可怕和王子的狐狸", "雪白的白饭", "梦中见到的景色",
												"忍耐量表重置中", "槐梦・夏日尾声", "幻象之旅", "柱与桂", "缘树的引导", "等一小时左右的公交车", "为什么会在这里？",
												"雨的气味", "柱大人", "犬与猿", "黏线", "今天有什么计划？", "有备无患", "少年与鬼之树", "意料之外的联系",
												"月与花", "鬼的起源", "逢魔  ", "祭品之血", "访客众多的夜晚", "然后，所有人都消失了",
												"回归・夏日尾声", "肚子饿是没办法打仗的", "在温泉里放松", "在路边放松", "名叫赤兔的越野4WD", "工业革命万岁",
												"待至无花空折枝", "采买完毕回家的女孩", "枯井", "恭喜生还", "生活质量提升计划", "随雨而来", "鬼牌",
												"失去的那一天", "蛇与蝶", "死者", "蛇与蝶与狐", "吸血鬼", "搭霸王车？", "败北・夏日尾声",
												"狭路之旅", "鬼抓人", "露滴", "跌坠", "天启  ", "更换旅宿", "姑且算火锅料理吧？",
												"用餐后", "梦小姐留在家里", "乌合", "遗梦・夏日尾声", "红色的空白", "骚灵现象", "鬼影",
												"长者宅邸", "非法入侵？", "自我介绍", "再住一晚", "重修旧好", "监护人的眼睛", "午后甜美时光",
												"时间就要进入第二天", "红色束缚", "四张符咒", "有人敲门", "魂销", "不死药", "山坡的另一边",
												"白花", "系命之手", "体力到极限了", "野狗", "我今后该如何生活", "就是要肝啊", "踏七星的护法",
												"手拿菜刀、炉灶生火", "荣华之花与悠久之月", "观月之民", "千年记忆Ⅰ", "千年记忆Ⅱ", "千年记忆Ⅲ", "千年记忆Ⅳ",
												"一直在梦中", "丹涂箭", "早上的仇要中午来报", "蛇神之影", "经观冢乡土资料馆", "经观冢流传的过去故事","KAGAME","良月","有隐情的镜子",
												"佐久夜小姐的孽缘","佐久夜小姐烹饪中","夏夜绽放的花朵","要去采花吗？","触礁・遇难","孤独","随心所欲从心而动",
												"蛇神的使徒", "继承言灵", "泡沫", "望", "御影", "阴阳之血", "神秘失踪", //wasui_tsuzuki_kankei
												"潘多拉Ⅰ´", "二重套盒之底", "挡住月亮的云", "开镜", "光明成风", "俘虏的早晨", "篮子里", "落叶",
												"被放在仓库里的东西",//ep4
												"潘多拉Ⅰ", "潘多拉Ⅱ", "潘多拉Ⅲ", "梦与现实", "回归",//ep5
												"阿尔戈斯", "处理", "很多萤火虫", "业镜F", "被看到睡脸", "打勾勾", "闲暇午后", "有备无患", "终结",//ep5
												"剑与镜", "血海", "修罗", "鬼和鬼切官", "一场梦",//ep6futago
												"打扫", "血的导引", "朔夜", "融化的花瓣", "变暗的阳光", "封印的破绽", "镜里的吸血鬼",//ep6
												"积极攻势", "第二次忘记", "言灵之神","尾巴是弱点？", "封印柱仪式", "漂白梦",//ep6finale
												"此岸与彼岸", "抓住彼岸花", "黑暗之茧", "越过黑暗的光芒", "业镜T", "觉醒",//another_epilogue
												"一瓣残花", "血色羁绊", "替代的柱", "白花绽放之时\u3000", "转移",//ep4 +
												"燃烧的盘座", "断绝的线・至夏日尾声为止", "不动的星", "鬼切官和鬼", "血色北斗",//ep7
												"吹拂的清爽之风", "重要的人", "封印的破绽", "朱红鬼神", "鬼哭变",//ep8
												"凋零的花瓣", "斩鬼之鬼", "冰逝孤月",//pro010
												"月蚀", "噬月者", "直到那一刻来临为止", "阻拦道路的东西",//heishi
												"死斗", "朔夜", "飞往月亮的蝴蝶", "盛开的花朵",//100kijitsu
	};

	/// <summary>
	/// Traditional Chinese titles, using the same padding and numeral characters as the simplified
	/// Chinese array; many entries differ from it only in character forms, while some use different
	/// words. When another array gets a new entry, this one needs a matching entry at the same
	/// index. Without it, a lookup by that index for this language returns a neighbouring title,
	/// or, past the end, throws IndexOutOfRangeException.
	/// </summary>
	public static string[]	titleList_tw	= {"那是物語的預兆", "從黃昏的車窗", "夜色之人", "最初的一步",
												"某人的照片", "坂木旅館", "天麩羅搖搖晃晃", "呼喵呼喵", "有朋自遠方打電話來", "穿過黑暗的森林後，那裡是……", "電話打來，然後被取笑了",
												"謎之人物的影子", "黃昏", "坐上最後一班公車", "穿過長長的隧道後，那裡是……", "在鬼屋的黑暗中發光的眼睛",
												"房東與房客與狐狸大人", "我的傷痕", "時差嗎？", "饅頭可怕和王子的狐狸", "雪白的白飯", "夢中見到的景色",
												"忍耐量表重置中", "槐夢・夏日尾聲", "幻象之旅", "柱與桂", "緣樹的引導", "等一小時左右的公車", "為什麼會在這裡？",
												"雨的氣味", "柱大人", "犬與猿", "黏線", "今天有什麼計畫？", "有備無患", "少年與鬼之樹", "意料之外的聯繫",
												"月與花", "鬼的起源", "逢魔  ", "祭品之血", "訪客眾多的夜晚", "然後，所有人都消失了",
												"回歸・夏日尾聲", "肚子餓是沒辦法打仗的", "在溫泉裡放鬆", "在路邊放鬆", "名叫赤兔的越野4WD", "工業革命萬歲",
												"待至無花空折枝", "採買完畢回家的女孩", "枯井", "恭喜生還", "生活品質提升計畫", "隨雨而來", "鬼牌",
												"失去的那一天", "蛇與蝶", "死者", "蛇與蝶與狐", "吸血鬼", "搭霸王車？", "敗北・夏日尾聲",
												"狹路之旅", "鬼抓人", "露滴", "跌墜", "天啓  ", "更換旅宿", "姑且算火鍋料理吧？",
												"用餐後", "夢小姐留在家裡", "烏合", "遺夢・夏日尾聲", "紅色的空白", "騷靈現象", "鬼影",
												"長者宅邸", "非法入侵？", "自我介紹", "再住一晚", "重修舊好", "監護人的眼睛", "午後甜美時光",
												"時間就要進入第二天", "紅色束縛", "四張符咒", "有人敲門", "魂銷", "不死藥", "山坡的另一邊",
												"白花", "繫命之手", "體力到極限了", "野狗", "我今後該如何生活", "就是要肝啊", "踏七星的護法",
												"手拿菜刀、爐灶生火", "榮華之花與悠久之月", "觀月之民", "千年記憶Ⅰ", "千年記憶Ⅱ", "千年記憶Ⅲ", "千年記憶Ⅳ",
												"一直在夢中", "丹塗箭", "早上的仇要中午來報", "蛇神之影", "經觀塚鄉土資料館", "經觀塚流傳的過去故事","KAGAME","良月","有隱情的鏡子",
												"佐久夜小姐的孽緣","佐久夜小姐烹飪中","夏夜綻放的花朵","要去採花嗎？","觸礁・遇難","孤獨","隨心所欲任心而行",
												"蛇神的使徒", "繼承言靈", "泡沫", "望", "御影", "陰陽之血", "神秘失蹤", //wasui_tsuzuki_kankei
												"潘朵拉Ⅰ´", "二重套盒之底", "擋住月亮的雲", "開鏡", "光明成風", "俘虜的早晨", "籃子裡", "落葉", 
												"被放在倉庫裡的東西",//ep4
												"潘朵拉Ⅰ", "潘朵拉Ⅱ", "潘朵拉Ⅲ", "夢與現實", "回歸",//ep5
												"阿爾戈斯", "處理", "很多螢火蟲", "業鏡F", "被看到睡臉", "打勾勾", "閒暇午後", "有備無患", "終結",//ep5
												"劍與鏡", "血海", "修羅", "鬼和鬼切官", "一場夢",//ep6futago
												"打掃", "血的導引", "朔夜", "融化的花瓣", "變暗的陽光", "封印的破綻", "鏡裡的吸血鬼",//ep6
												"積極攻勢", "第二次忘記", "言靈之神","尾巴是弱點？", "封印柱儀式", "漂白夢",//ep6finale
												"此岸與彼岸", "抓住彼岸花", "黑暗之繭", "越過黑暗的光芒", "業鏡T", "覺醒",//another_epilogue
												"一瓣殘花", "血色羈絆", "替代的柱", "白花綻放之時\u3000", "轉移",//ep4 +
												"燃燒的磐座", "斷絕的線・至夏日尾聲為止", "不動的星", "鬼切官和鬼", "血色北斗",//ep7
												"吹拂的清爽之風", "重要的人", "封印的破綻", "朱紅鬼神", "鬼哭變",//ep8
												"凋零的花瓣", "斬鬼之鬼", "冰逝孤月",//pro010
												"月蝕", "噬月者", "直到那一刻來臨為止", "阻攔道路的東西",//heishi
												"死鬥", "朔夜", "飛往月亮的蝴蝶", "盛開的花朵",//100kijitsu
	};
}
