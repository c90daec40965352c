// 序章：背景、いくつかのメッセージ、フラグ
BGM_SUMMER()
BG(bg001)
MES_ON()
msg.SetName(圭)
また夏が来た。
SE_TRAIN()
電車は小さな駅に僕を降ろして去っていく。
FLAG_ON(SF_ARRIVED)
IF_FLAG(SF_ARRIVED,arrived)
この行は表示されない。
*arrived
meter.ChangeMeterTo(BLOOD_START)
町は記憶の中のままだった。
end()
