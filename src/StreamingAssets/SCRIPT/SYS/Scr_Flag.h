// Flag values
#define F_ON	1
