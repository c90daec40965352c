// Music: a macro per piece, played on BGM channel BGM_CH
#define BGM_CH	0
#define BGM_SUMMER()	sound.PlayBGM(BGM_CH,BGM01)
