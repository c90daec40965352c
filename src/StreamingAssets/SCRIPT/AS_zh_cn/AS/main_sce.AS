// 序章：背景、几条消息和一个标志
BGM_SUMMER()
BG(bg001)
MES_ON()
msg.SetName(圭)
又一个夏天来了。
SE_TRAIN()
电车把我留在小小的车站。
FLAG_ON(SF_ARRIVED)
IF_FLAG(SF_ARRIVED,arrived)
这一行不会显示。
*arrived
meter.ChangeMeterTo(BLOOD_START)
小镇和记忆中一模一样。
end()
