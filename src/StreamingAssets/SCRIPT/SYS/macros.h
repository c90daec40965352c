// Display macros
#define BG(%N)	\
	bg.SetTexture(LAYER_BG,%N)	\
	bg.FadeIn(LAYER_BG,0,FADE_TIME)
#define MES_ON()	msg.EnableMessage(1)	msg.EnableName(1)
