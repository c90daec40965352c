// Flag macros: set a flag, jump to a label when a flag is set
#define FLAG_ON(%F)	data.setValue(%F,set,F_ON)
#define IF_FLAG(%F,%L)	if(%F,eq,F_ON,%L)
