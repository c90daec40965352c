// 序章：背景、幾條訊息和一個旗標
BGM_SUMMER()
BG(bg001)
MES_ON()
msg.SetName(圭)
又一個夏天來了。
SE_TRAIN()
電車把我留在小小的車站。
FLAG_ON(SF_ARRIVED)
IF_FLAG(SF_ARRIVED,arrived)
這一行不會顯示。
*arrived
meter.ChangeMeterTo(BLOOD_START)
小鎮和記憶中一模一樣。
end()
