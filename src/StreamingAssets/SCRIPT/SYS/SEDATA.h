// Sound effects: a macro per effect, played on SE channel SE_CH
#define SE_CH	0
#define SE_TRAIN()	sound.PlaySE(SE_CH,se001_01)
