/*
 * Builds single display objects through the Scenes helpers and drives them frame by frame with
 * Engine, checking sprite fades and moves, rate fades, saving and loading sprite slots, typed
 * messages, movie looping, character faces and the blood meter. Each test sets values, runs a
 * counted number of frames and asserts on the state part way and at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DisplayTests : GameTest
{
    [Fact]
    public void ASpriteFadesAndMovesOverFramesAndAtOnceWithTimeZero()
    {
        spriteBase sb = Scenes.Sprite("bg", null).GetComponent<spriteBase>();
        // Moving to script point (0,0) ends at local (-720,540), the top-left of a 1440x1080 space
        // centred on the origin; after 15 frames both the fade and the move are part way.
        sb.SetMove(0, 0, 0, 0.5f);
        sb.FadeIn(0, 0.5f, 100);

        Engine.Run(15);
        Assert.InRange(sb.color.a, 0.3f, 0.7f);
        Assert.InRange(sb.transform.localPosition.x, -700f, -20f);
        Assert.True(sb.isAction());

        Engine.Run(16);
        Assert.Equal(1f, sb.color.a);
        Assert.Equal(new Vector3(-720, 540, 0), sb.transform.localPosition);
        Assert.False(sb.isAction());

        // A time of zero applies at once; SetPos(320,240) is the script centre, since
        // 320*1440/640-720=0 and 540-240*1080/480=0.
        sb.FadeOut(0, 0f, 0);
        sb.SetPos(320, 240);
        Assert.Equal(0f, sb.color.a);
        Assert.Equal(Vector3.zero, sb.transform.localPosition);

        scriptPlayer.skip = true;
        sb.SetScale(2f, 2f, 1f);
        Assert.Equal(new Vector3(2, 2, 1), sb.transform.localScale);
    }

    [Fact]
    public void FadeRateFadesOutWhenTheRateIsBelowTheShownAlpha()
    {
        spriteController bg = Scenes.Slots<spriteController>("bg", null, 1);
        Engine.Step();
        bg.FadeIn("0", "0", "0");

        // From full alpha, the last argument 50 ends at alpha 0.5, below the shown 1, so the
        // sprite fades down over the frames.
        bg.FadeRate("0", "0", "30", "50");
        Engine.Run(15);
        float mid = bg.imageObjList[0].GetComponent<spriteBase>().color.a;
        Engine.Run(20);

        Assert.InRange(mid, 0.5f, 0.99f);
        Assert.Equal(0.5f, bg.imageObjList[0].GetComponent<spriteBase>().color.a, 3);
    }

    [Fact]
    public void SpriteControllerSaveThenLoadRestoresPositionColourAndTexture()
    {
        spriteController bg = Scenes.Slots<spriteController>("bg", null, 2);
        Engine.Step();
        bg.SetTexture(1, "bg002");
        bg.SetPos("1", "100", "50");
        bg.FadeIn("1", "0", "0");
        bg.SetEffect("1", "101", "1");
        bg.save(1);
        // Set after save(1) but before the JSON copy; after load, slot 0 still ends with its
        // effect disabled.
        bg.SetEffect("0", "101", "2");
        // The save data is copied out as JSON and parsed back after the changes below, so load(1)
        // reads only what the JSON kept.
        string json = JsonUtility.ToJson(userDataUtil.singleSaveData);

        bg.SetTexture(1, "bg003");
        bg.SetPos("1", "0", "0");
        bg.FadeOut("1", "0", "0");
        userDataUtil.singleSaveData = JsonUtility.FromJson<userDataUtil.ScriptSaveData>(json);
        bg.load(1);

        spriteBase sb = bg.imageObjList[1].GetComponent<spriteBase>();
        Assert.Equal("bg002", sb.sprite.name);
        Assert.Equal(1f, sb.color.a);
        // Script point (100,50) maps to 100*1440/640-720=-495 and 540-50*1080/480=427.5.
        Assert.Equal(new Vector3(100 * 1440 / 640f - 720, 540 - 50 * 1080 / 480f, 0), sb.transform.localPosition);
        Assert.Equal(Coffee.UIEffects.EffectMode.Grayscale, bg.imageObjList[1].GetComponent<Coffee.UIEffects.UIEffect>().effectMode);
        Assert.False(bg.imageObjList[0].GetComponent<Coffee.UIEffects.UIEffect>().enabled);

        bg.SetEffect("1", "1", "1");
        bg.SetEffect("1", "1", "2");
        Assert.True(bg.imageObjList[1].GetComponent<Coffee.UIEffects.UIEffect>().enabled);
        Assert.Null(sb.material);
    }

    [Fact]
    public void AMessageIsTypedUntilItEndsAndShownAtOnceWhileJumping()
    {
        Scenes.Managers();
        messageController mes = Scenes.MessageWindow(null);
        Engine.Step();
        Text text = mes.textObjectList[0].GetComponent<textController>().textObject.GetComponent<Text>();
        mes.EnableMessage(true);
        mes.EnableName(true);
        mes.SetName("Kei");
        // The name is set and then disabled, so after a step the name text is empty.
        mes.EnableName(false);
        Engine.Step();
        Assert.Equal("", mes.textObjectList[1].GetComponent<textController>().getText());

        mes.showMessage("Hello there", true);
        // The eleven characters are typed over frames: after 5 frames between 1 and 10 are shown,
        // and even the whole text does not end the message until Enter is pressed.
        Engine.Run(5);
        Assert.InRange(text.text.Length, 1, 10);
        Assert.False(mes.isMessageEnd());
        Engine.Run(40);
        Assert.Equal("Hello there", text.text);
        Assert.False(mes.isMessageEnd());
        Press(KeyCode.Return);
        Engine.Step();
        Assert.True(mes.isMessageEnd());

        // With doJump set, the whole text shows at once and the message counts as ended.
        scriptPlayer.doJump = true;
        mes.showMessage("At <color=#00ffff>once</color>", true);
        Assert.Equal("At <color=#00ffff>once</color>", text.text);
        Assert.True(mes.isMessageEnd());

        // With keyword colouring off, the colour tag's value is replaced by #ffffff.
        userDataUtil.optionSaveData.changeKeywordColor = false;
        mes.showMessage("At <color=#00ffff>once</color>", true);
        Assert.Equal("At <color=#ffffff>once</color>", text.text);
    }

    [Fact]
    public void AMovieStopsAtItsEndUnlessItLoops()
    {
        Scenes.Managers();
        movieController movie = Scenes.Movie(null);
        Engine.Step();

        // In the stub video player a clip ends as soon as its played time reaches its length, so
        // only the looping play is still running after 5 frames.
        movie.play("op", true);
        Engine.Run(5);
        Assert.True(movie.isPlaying());

        movie.play("op");
        Engine.Run(5);
        Assert.False(movie.isPlaying());
    }

    [Fact]
    public void SetFaceSetsBodyEyesAndMouth()
    {
        charaSingleController chara = Scenes.Chara(null);

        // The sprites are named in lower case: C01 gives c01, c01_eye1 and c01_mouth1, while the
        // unknown C09 gives false.
        Assert.True(chara.SetFace("C01"));
        Engine.Step();

        Assert.Equal("c01", chara.charaMain.GetComponent<spriteBase>().sprite.name);
        Assert.Equal("c01_eye1", chara.charaEyes.GetComponent<Image>().sprite.name);
        Assert.Equal("c01_mouth1", chara.charaMouth.GetComponent<Image>().sprite.name);
        Assert.Equal(30, chara.charaEyes.GetComponent<imageAnimation>().imageList.Count);
        Assert.False(chara.SetFace("C09"));
    }

    [Fact]
    public void TheBloodMeterMovesToItsValue()
    {
        Scenes.Managers();
        bloodmeter meter = Scenes.Meter(null);
        // A value of 20 gives a mask width of 80, 4 per unit, so 50 ends near 200; after 60 frames
        // the width is only part way, and once it arrives the meter is hidden.
        userDataUtil.setValue("SUW_BLOOD_METER", 20);
        meter.SetMeterAuto();
        Assert.Equal(80f, meter.maskObj.GetComponent<RectTransform>().sizeDelta.x);

        meter.ChangeMeterTo(50);
        Engine.Run(60);
        float mid = meter.maskObj.GetComponent<RectTransform>().sizeDelta.x;
        Engine.Run(100);

        Assert.InRange(mid, 120f, 180f);
        Assert.InRange(meter.maskObj.GetComponent<RectTransform>().sizeDelta.x, 199f, 202f);
        Assert.False(meter.gameObject.activeSelf);
    }
}
