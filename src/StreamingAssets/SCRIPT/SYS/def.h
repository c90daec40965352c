// Constants of the scripts: layer numbers, times in frames (60 a second) and values
#define LAYER_BG	0
#define FADE_TIME	30
#define BLOOD_START	FADE_TIME+20
