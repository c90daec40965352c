// The opening: a background, a few messages and a flag
BGM_SUMMER()
BG(bg001)
MES_ON()
msg.SetName(Kei)
Another summer has come.
SE_TRAIN()
The train leaves me at the small station.
FLAG_ON(SF_ARRIVED)
IF_FLAG(SF_ARRIVED,arrived)
This line is never shown.
*arrived
meter.ChangeMeterTo(BLOOD_START)
The town is just as I remember it.
end()
