// The scenes the game's code runs in. Unity would load them from scene files; here they are built
// in code: the objects, their components and the references an inspector would have set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Coffee.UIEffects;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds each scene's object hierarchy in code and sets the component references between the
/// objects. UI is the basic factory; Wire then uses reflection to fill any serialized field a
/// builder left empty. Most builders create their root inactive, add the component and set its
/// references, then activate the root. Because Unity defers Awake until an object is active in the
/// hierarchy, components see their references already set. Register maps scene names to builders in
/// Engine.sceneContents, and larger builders such as ScriptPlayer, OptionScene and Album are made
/// of the smaller ones.
/// </summary>
public static class Scenes
{
    /// <summary>A UI object under parent, holding the given components.</summary>
    public static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // Passing false to SetParent keeps local values rather than world position, so Column's
        // localPosition offsets are relative to the parent.
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>An image the scripts drive: spriteBase with its UIEffect.</summary>
    public static GameObject Sprite(string name, Transform parent)
    {
        return UI(name, parent, typeof(spriteBase), typeof(UIEffect));
    }

    /// <summary>
    /// Fills what an inspector would have filled and the builder left empty: each GameObject field
    /// gets a child with an Image, a Text and a CanvasGroup; each sprite list placeholder sprites;
    /// each list of objects `count` children; cameras and raw images a child holding one.
    /// </summary>
    public static T Wire<T>(T c, int count = 10) where T : Component
    {
        // The walk goes up the base types one level at a time with DeclaredOnly, because GetFields
        // does not return private fields of base classes. It stops at MonoBehaviour, so Unity's
        // own fields are never touched. For a component that does not derive from MonoBehaviour it
        // runs until t is null.
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only public fields or fields marked SerializeField are filled, since those are
                // the ones an inspector could have set.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                object v = f.GetValue(c);
                Type ft = f.FieldType;
                // Each branch fills only a null or empty field, so a reference a builder set
                // before calling Wire is kept.
                if (ft == typeof(GameObject) && v == null)
                    f.SetValue(c, UI(f.Name, c.transform, typeof(Image), typeof(Text), typeof(CanvasGroup)));
                else if (typeof(Component).IsAssignableFrom(ft) && (Component)v == null && (ft == typeof(Camera) || ft == typeof(RawImage) || ft == typeof(Image) || ft == typeof(Text)))
                    f.SetValue(c, UI(f.Name, c.transform, ft).GetComponent(ft));
                else if (ft == typeof(UnityEngine.Sprite) && (UnityEngine.Sprite)v == null)
                    f.SetValue(c, Placeholder(f.Name));
                else if (ft == typeof(List<UnityEngine.Sprite>) && (v == null || ((IList)v).Count == 0))
                    f.SetValue(c, Sprites(f.Name, 40));
                else if (ft == typeof(UnityEngine.Sprite[]) && (v == null || ((Array)v).Length == 0))
                    f.SetValue(c, Sprites(f.Name, 40).ToArray());
                else if (ft == typeof(List<GameObject>) && (v == null || ((IList)v).Count == 0))
                {
                    var list = new List<GameObject>();
                    // Children are named field name plus index, for example "buttons0" to
                    // "buttons9" with the default count of 10.
                    for (int i = 0; i < count; i++) list.Add(UI(f.Name + i, c.transform, typeof(Image), typeof(Text), typeof(CanvasGroup)));
                    f.SetValue(c, list);
                }
            }
        }
        return c;
    }

    static UnityEngine.Sprite Placeholder(string name)
    {
        // Resources.Load returns null when no asset has this path, so a placeholder, and any entry
        // of a list built from it, can be null.
        var s = Resources.Load<UnityEngine.Sprite>(name);
        return s;
    }

    static List<UnityEngine.Sprite> Sprites(string name, int n)
    {
        var list = new List<UnityEngine.Sprite>();
        // Example: Sprites("language", 4) loads language_0 through language_3.
        for (int i = 0; i < n; i++) list.Add(Placeholder(name + "_" + i));
        return list;
    }

    /// <summary>The managers of the boot scene, with the message dialog, kept for the whole run under a DontDestroyOnLoadBase.</summary>
    public static GameObject Managers()
    {
        var root = new GameObject("DontDestroyOnLoad");
        root.AddComponent<DontDestroyOnLoadBase>();
        // Each manager gets its own child object, named after its type.
        foreach (Type t in new[] { typeof(LocalizedAssetMgr), typeof(SoundManager), typeof(inputEvent), typeof(PCGamepadInput), typeof(NS_CpuBoost) })
            UI(t.Name, root.transform, t);
        GameObject loadingUI = UI("OnLoadingUI", root.transform);
        GameObject overlay = UI("loading", loadingUI.transform, typeof(Image));
        // The overlay is hidden before OnLoadingUI is added, so the component starts with loading
        // hidden. Program finds this same object as child 0.
        overlay.SetActive(false);
        loadingUI.AddComponent<OnLoadingUI>();
        // loadingObj is set through Engine.Serialize rather than assigned directly.
        Engine.Serialize(loadingUI.GetComponent<OnLoadingUI>(), "loadingObj", overlay);
        // Wire gives MessageDialog's GameObject fields, including yesno and root used below, their
        // children before the yes and no buttons are added.
        MessageDialog dialog = Wire(UI("MessageDialog", root.transform, typeof(MessageDialog)).GetComponent<MessageDialog>());
        ButtonGroup yesno = dialog.yesno.AddComponent<ButtonGroup>();
        yesno.buttonList.Add(UI("yes", dialog.yesno.transform, typeof(Image)));
        yesno.buttonList.Add(UI("no", dialog.yesno.transform, typeof(Image)));
        dialog.root.SetActive(false);
        return root;
    }

    /// <summary>The scenes the game loads by name, as Unity's build settings list them.</summary>
    public static void Register()
    {
        Engine.sceneContents["Title"] = () => Title();
        Engine.sceneContents["option"] = () => OptionScene();
        // The album is built with no parent, as a scene root.
        Engine.sceneContents["album"] = () => Album(null);
        Engine.sceneContents["scriptPlayer"] = () => ScriptPlayer();
    }

    /// <summary>The boot scene: the managers and boot with its logo.</summary>
    public static Image Boot()
    {
        Managers();
        Image logo = UI("logo", null, typeof(Image)).GetComponent<Image>();
        // The logo starts fully transparent, which is the alpha-0 state that Program's fade
        // tracking starts from.
        logo.color = new Color(1, 1, 1, 0);
        GameObject bootObj = new GameObject("boot");
        // boot is added while its object is inactive, so imgLogo is already set when activation
        // wakes the component.
        bootObj.SetActive(false);
        Engine.Serialize(bootObj.AddComponent<boot>(), "imgLogo", logo);
        bootObj.SetActive(true);
        return logo;
    }

    /// <summary>A spriteController (or messageController) over `count` image slots.</summary>
    public static T Slots<T>(string name, Transform parent, int count, Transform imageParent = null) where T : spriteController
    {
        GameObject go = UI(name, parent);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        // imageParent lets the images sit under a different transform from the controller;
        // ScriptPlayer uses it to put background images under the sprite layer.
        for (int i = 0; i < count; i++) c.imageObjList.Add(Sprite(name + i, imageParent ?? parent));
        go.SetActive(true);
        return c;
    }

    /// <summary>The message window: window and name box images, their texts and the next arrow.</summary>
    public static messageController MessageWindow(Transform parent)
    {
        // Two slots: slot 0 is the window and slot 1 is the name box.
        messageController mes = Slots<messageController>("message", parent, 2);
        mes.textObjectList = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            GameObject textObj = UI("text" + i, mes.imageObjList[i].transform, typeof(textController));
            textController tc = textObj.GetComponent<textController>();
            // Each text draws over the slot image it belongs to, which is also its parent.
            tc.background = mes.imageObjList[i];
            tc.textObject = UI("label", textObj.transform, typeof(Text));
            mes.textObjectList.Add(textObj);
        }
        // The next arrow hangs under the window image (slot 0), so it follows that slot.
        mes.nextObject = UI("next", mes.imageObjList[0].transform);
        UI("arrow", mes.nextObject.transform, typeof(Image), typeof(imageAnimation)).GetComponent<imageAnimation>().imageList = new List<UnityEngine.Sprite> { Placeholder("next") };
        return mes;
    }

    /// <summary>A character: body, eyes and mouth images with their animations, and the side decorations.</summary>
    public static charaSingleController Chara(Transform parent)
    {
        GameObject main = Sprite("chara", parent);
        charaSingleController c = main.AddComponent<charaSingleController>();
        c.charaMain = main;
        c.charaEyes = Sprite("eyes", main.transform);
        // Eyes and mouth get empty frame lists, so they have no placeholder frames.
        c.charaEyes.AddComponent<imageAnimation>().imageList = new List<UnityEngine.Sprite>();
        c.charaMouth = Sprite("mouth", main.transform);
        c.charaMouth.AddComponent<imageAnimation>().imageList = new List<UnityEngine.Sprite>();
        c.optionL = Sprite("optionL", main.transform);
        c.optionR = Sprite("optionR", main.transform);
        c.optionUp = Sprite("optionUp", main.transform);
        return c;
    }

    public static bloodmeter Meter(Transform parent)
    {
        bloodmeter m = UI("meter", parent, typeof(bloodmeter)).GetComponent<bloodmeter>();
        // maskWidth is set here; the mask image follows as a child of the meter.
        m.maskWidth = 400;
        m.maskObj = UI("mask", m.transform, typeof(Image));
        return m;
    }

    /// <summary>The backlog: its window, the list of lines and the line prefab.</summary>
    public static messageLog Backlog(Transform parent)
    {
        GameObject go = UI("backlog", parent);
        // The backlog is built inactive and its window is hidden before the backlog is activated,
        // so the log starts closed.
        go.SetActive(false);
        messageLog log = go.AddComponent<messageLog>();
        log.LOG_MAX = 100;
        log.ObjectRoot = UI("window", go.transform);
        log.scrollObj = UI("scroll", log.ObjectRoot.transform, typeof(ScrollRect));
        log.messageRoot = UI("lines", log.scrollObj.transform, typeof(ButtonGroup));
        log.messageBlockPrefab = Engine.Prefab("line");
        // The line prefab gets a text child with a Text component and a selector child.
        messageLogBlock block = log.messageBlockPrefab.AddComponent<messageLogBlock>();
        block.text = Engine.Prefab("text", block.transform);
        block.text.AddComponent<Text>();
        block.selector = Engine.Prefab("selector", block.transform);
        log.ObjectRoot.SetActive(false);
        go.SetActive(true);
        return log;
    }

    public static movieController Movie(Transform parent)
    {
        GameObject go = Sprite("movie", parent);
        // Unlike most builders, this one returns the movie object still inactive.
        go.SetActive(false);
        movieController movie = go.AddComponent<movieController>();
        movie.moviePlayerObj = UI("player", go.transform, typeof(VideoPlayer), typeof(CanvasGroup));
        // The video player draws into a 1920 by 1080 render texture with no depth buffer.
        movie.moviePlayerObj.GetComponent<VideoPlayer>().targetTexture = new RenderTexture(1920, 1080, 0);
        movie.moviePlayerObj.SetActive(false);
        return movie;
    }

    /// <summary>A save (type 0) or load (type 1) dialog with its slot prefab.</summary>
    public static savedataUIDialog SaveDialog(string name, Transform parent, int type)
    {
        GameObject go = UI(name, parent);
        go.SetActive(false);
        savedataUIDialog dialog = go.AddComponent<savedataUIDialog>();
        // The type is stored unchanged; OptionScene also passes 2 for its "seri" dialog.
        dialog.type = type;
        dialog.infobar = UI("infobar", go.transform, typeof(Inforbar));
        dialog.infobar.GetComponent<Inforbar>().textObj = UI("text", dialog.infobar.transform, typeof(Text));
        dialog.scrollObj = UI("scroll", go.transform, typeof(ScrollRect));
        dialog.contentsRoot = UI("slots", dialog.scrollObj.transform, typeof(ButtonGroup));
        dialog.iconSelector = UI("iconSelector", go.transform);
        dialog.iconSelector.SetActive(false);
        groupIconSelector icons = dialog.iconSelector.AddComponent<groupIconSelector>();
        var iconList = new List<GameObject>();
        for (int i = 0; i < 40; i++) iconList.Add(UI("icon" + i, dialog.iconSelector.transform, typeof(Image)));
        Engine.Serialize(icons, "iconList", iconList);
        // Field names such as "curosr" are used as they stand, since Engine.Serialize looks them
        // up by name.
        Engine.Serialize(icons, "curosr", UI("cursor", dialog.iconSelector.transform, typeof(Image)));
        // maxX 8 and maxY 5 give 8 × 5 = 40 cells, one for each of the 40 icons created above.
        Engine.Serialize(icons, "maxX", 8);
        Engine.Serialize(icons, "maxY", 5);
        dialog.blockPrefab = Engine.Prefab("slot");
        savedataUIBlock block = dialog.blockPrefab.AddComponent<savedataUIBlock>();
        // These block fields are found by name and each gets a child holding both a Text and an
        // Image.
        foreach (string f in new[] { "titleText", "noText", "savingTimeText", "thumnail", "dayObject", "moonObject" })
        {
            GameObject child = Engine.Prefab(f, block.transform);
            child.AddComponent<Text>();
            child.AddComponent<Image>();
            typeof(savedataUIBlock).GetField(f).SetValue(block, child);
        }
        block.bloodMeter = Engine.Prefab("bloodMeter", block.transform);
        block.bloodMeter.AddComponent<bloodmeter>().maskObj = Engine.Prefab("mask", block.bloodMeter.transform);
        block.bloodMeter.GetComponent<bloodmeter>().maskObj.AddComponent<Image>();
        Engine.Serialize(block, "imgUnableLoad", Engine.Prefab("unable", block.transform).AddComponent<Image>());
        Engine.Serialize(block, "imgLanguage", Engine.Prefab("language", block.transform).AddComponent<Image>());
        Engine.Serialize(block, "spriteLanguage", Sprites("language", 4).ToArray());
        // Each day and moon list gets 40 placeholder sprites, from name_0 to name_39.
        foreach (string f in new[] { "moonSpriteList", "daySpriteList_jp", "daySpriteList_us", "daySpriteList_cn", "daySpriteList_tw" })
            typeof(savedataUIBlock).GetField(f).SetValue(block, Sprites(f, 40));
        // filterIconList and iconSelectorButton are read only after Wire, which fills them if they
        // are still null or empty; with the default count, filterIconList then holds ten children.
        Wire(dialog);
        for (int i = 0; i < dialog.filterIconList.Count; i++)
        {
            // A copy of i is captured so each listener keeps its own group; capturing i itself
            // would give every button the value i has when the loop ends.
            int group = i;
            dialog.filterIconList[i].AddComponent<Button>().onClick.AddListener(() => dialog.Setup(group));
            // Filter icons are spaced 120 units apart along y = 300: icon 0 at x 120, icon 2 at x
            // 360.
            dialog.filterIconList[i].transform.localPosition = new Vector3(120 * (i + 1), 300, 0);
        }
        dialog.iconSelectorButton.AddComponent<Button>().onClick.AddListener(dialog.clickGroupIcon);
        dialog.iconSelectorButton.transform.localPosition = new Vector3(-300, 300, 0);
        return dialog;
    }

    /// <summary>
    /// The scriptPlayer scene: background and character slots under the sprite layer, the
    /// character, the message window, meter, backlog, movie, screen capture, the in-game menu with
    /// its save and load dialogs, and the player.
    /// </summary>
    public static scriptPlayer ScriptPlayer()
    {
        GameObject canvas = new GameObject("canvas");
        GameObject layer = UI("layer", canvas.transform);
        // The layer stays inactive while the background and character slots are built under it,
        // and is switched on after charaRoot.
        layer.SetActive(false);
        layer.AddComponent<spriteLayer>();
        spriteController bg = Slots<spriteController>("bg", canvas.transform, 1, layer.transform);
        GameObject charaRoot = UI("charaController", canvas.transform);
        charaRoot.SetActive(false);
        spriteController chara = charaRoot.AddComponent<spriteController>();
        charaSingleController face = Chara(layer.transform);
        // The character controller has a single slot: the face object built by Chara.
        chara.imageObjList.Add(face.gameObject);
        charaRoot.SetActive(true);
        layer.SetActive(true);

        GameObject playerObj = UI("scriptPlayer", canvas.transform);
        // The player object stays inactive until the menu is built, and is activated last, so
        // scriptPlayer wakes with every reference below already set.
        playerObj.SetActive(false);
        scriptPlayer player = playerObj.AddComponent<scriptPlayer>();
        player.bgController = bg;
        player.charaController = chara;
        player.faceController = face;
        player.mesController = MessageWindow(canvas.transform);
        player.meterController = Meter(canvas.transform);
        player.movieController = Movie(canvas.transform);
        // The backlog and capture are created in the canvas but are not assigned to the player.
        Backlog(canvas.transform);

        Capture(canvas.transform);

        GameObject menuObj = UI("menu", canvas.transform);
        menuObj.SetActive(false);
        GameMenuMode menu = menuObj.AddComponent<GameMenuMode>();
        menu.player = player;
        menu.menuRoot = UI("buttons", menuObj.transform, typeof(ButtonGroup));
        ButtonGroup items = menu.menuRoot.GetComponent<ButtonGroup>();
        foreach (string item in new[] { "save", "load", "option", "flowMap", "keyword", "backlog" })
            items.buttonList.Add(UI(item, menu.menuRoot.transform, typeof(Image)));
        // The six menu buttons go in a column, y -120 to -720.
        Column(items.buttonList);
        menu.subScreenRoot = UI("screens", menuObj.transform);
        menu.saveDialog = SaveDialog("save", menu.subScreenRoot.transform, 0);
        menu.loadDialog = SaveDialog("load", menu.subScreenRoot.transform, 1);
        menu.optionDialog = Options(menu.subScreenRoot.transform).gameObject;
        menu.flowMap = Flow(menu.subScreenRoot.transform).gameObject;
        menu.keywordDialog = Keywords(menu.subScreenRoot.transform).gameObject;
        // menuObj is still inactive, so hiding each screen here means none of them becomes active
        // in the hierarchy when menuObj is switched on.
        foreach (Transform screen in menu.subScreenRoot.transform) screen.gameObject.SetActive(false);
        menuObj.SetActive(true);
        playerObj.SetActive(true);
        return player;
    }

    /// <summary>The title screen: its ten buttons (five main, four sub, back), each wired to its button method.</summary>
    public static TitleController Title()
    {
        GameObject go = UI("title", null);
        go.SetActive(false);
        TitleController title = go.AddComponent<TitleController>();
        title.buttonObjList = new List<GameObject>();
        // Order matters: index 0–4 go to the main menu, 5–8 to the sub menu and 9 to the title
        // root.
        var clicks = new Action[] { title.buttonStart, title.buttonContinue, title.buttonOption, title.buttonOther, title.buttonLanguage,
            title.buttonAlbum, title.buttonFlow, title.buttonYogo, title.buttonEnding, title.buttonEnd };
        title.mainMenu = UI("mainMenu", go.transform);
        title.subMenu = UI("subMenu", go.transform);
        foreach (Action click in clicks)
        {
            int i = title.buttonObjList.Count;
            // Example: i = 7 is below 9 but not below 5, so it goes under subMenu.
            GameObject button = UI("button" + i, i < 5 ? title.mainMenu.transform : i < 9 ? title.subMenu.transform : go.transform, typeof(Image), typeof(Button), typeof(CanvasGroup));
            // Each foreach iteration has its own click variable, so each button calls its own
            // method.
            button.GetComponent<Button>().onClick.AddListener(() => click());
            title.buttonObjList.Add(button);
        }
        Column(title.buttonObjList.GetRange(0, 5));
        Column(title.buttonObjList.GetRange(5, 4));
        // The back button at y -720 sits below the fifth main button at -600.
        title.buttonObjList[9].transform.localPosition = new Vector3(0, -720, 0);
        title.envEffectFlower = UI("flower", go.transform, typeof(EnvEffFlower));
        title.envEffectFlower.GetComponent<EnvEffFlower>().flowerPrefab = Engine.Prefab("petal");
        // The flower effect is built with its petal prefab but starts hidden.
        title.envEffectFlower.SetActive(false);
        // Wire runs after the buttons are set, so it only fills the title's remaining fields.
        Wire(title);
        go.SetActive(true);
        return title;
    }

    /// <summary>An option row of `count` choices: dots for a level scale, coloured options for a switch.</summary>
    static GameObject Row(string name, Transform parent, Type type, int count)
    {
        GameObject row = UI(name, parent);
        row.SetActive(false);
        // The cast throws unless type derives from OptionSelectBase; the parts are then given to
        // whichever of the three row types matches.
        var select = (OptionSelectBase)row.AddComponent(type);
        var parts = new List<GameObject>();
        for (int i = 0; i < count; i++) parts.Add(UI(name + "_" + i, row.transform, typeof(OptionDotPart)));
        if (select is OptionSelectDotRange dots) dots.dots = parts;
        if (select is OptionSelectSwitch sw) sw.options = parts;
        if (select is OptionSelectChecker ch) ch.options = parts;
        row.SetActive(true);
        return row;
    }

    /// <summary>The text and sound settings page: ten rows, as MainOption reads them.</summary>
    public static MainOption MainOptionPage(Transform parent)
    {
        GameObject go = UI("mainOption", parent);
        go.SetActive(false);
        MainOption page = go.AddComponent<MainOption>();
        // Rows 0, 3, 6, 7 and 8 are dot scales. Example: i = 0 gives 6 dots, i = 3 gives 10 dots,
        // and i = 1 gives a 3-way switch.
        int[] dotRows = { 0, 3, 6, 7, 8 };
        for (int i = 0; i < 10; i++)
        {
            bool dots = Array.IndexOf(dotRows, i) >= 0;
            page.optionList.Add(Row("row" + i, go.transform, dots ? typeof(OptionSelectDotRange) : typeof(OptionSelectSwitch), dots ? (i == 0 ? 6 : 10) : 3));
        }
        Wire(page);
        // optionGroup and infobarObj are used only after Wire, which gives them a child if they
        // were null.
        page.optionGroup.AddComponent<ButtonGroup>();
        // The infobar uses its own object as the text, relying on the Text component that Wire's
        // children carry.
        page.infobarObj.AddComponent<Inforbar>().textObj = page.infobarObj;
        go.SetActive(true);
        return page;
    }

    /// <summary>The screen capture the save data takes its thumbnail from.</summary>
    public static ScreenCapture Capture(Transform parent)
    {
        return Wire(UI("capture", parent, typeof(ScreenCapture)).GetComponent<ScreenCapture>());
    }

    /// <summary>The menu for one save: sort, move or delete, with its sort and move lists.</summary>
    public static savedataSeri Seri(Transform parent)
    {
        GameObject go = UI("seri", parent);
        go.SetActive(false);
        // Wire runs first so that Step1Menu, StepOrder, MoveSelect and root exist before the
        // button groups are added to them.
        savedataSeri seri = Wire(go.AddComponent<savedataSeri>());
        foreach (GameObject menu in new[] { seri.Step1Menu, seri.StepOrder, seri.MoveSelect })
        {
            ButtonGroup group = menu.AddComponent<ButtonGroup>();
            for (int i = 0; i < 10; i++) group.buttonList.Add(UI("item" + i, menu.transform, typeof(Image)));
        }
        // The menu root is hidden, so the menu starts closed while its object is active.
        seri.root.SetActive(false);
        go.SetActive(true);
        return seri;
    }

    /// <summary>A node of the ending and side story lists, as a prefab.</summary>
    static GameObject NodePrefab()
    {
        GameObject node = Engine.Prefab("node");
        scriptSelectNode sel = node.AddComponent<scriptSelectNode>();
        node.AddComponent<Image>();
        node.AddComponent<CanvasGroup>();
        // GetFields without flags returns public fields, so each public GameObject field of
        // scriptSelectNode gets a child with an Image and a two-frame animation.
        foreach (var f in typeof(scriptSelectNode).GetFields())
        {
            if (f.FieldType != typeof(GameObject)) continue;
            GameObject child = Engine.Prefab(f.Name, node.transform);
            child.AddComponent<Image>();
            child.AddComponent<imageAnimation>().imageList = Sprites(f.Name, 2);
            f.SetValue(sel, child);
        }
        // Each call builds a new prefab, so no two lists share a node prefab.
        sel.hidePointSpriteList = Sprites("hidePoint", 3);
        return node;
    }

    /// <summary>The ending list: one node an ending under a button group.</summary>
    public static edlistDialog EndingList(Transform parent)
    {
        GameObject go = UI("ending", parent);
        go.SetActive(false);
        edlistDialog list = go.AddComponent<edlistDialog>();
        list.nodePrefab = NodePrefab();
        list.nodeGroup = UI("nodes", go.transform, typeof(ButtonGroup));
        Wire(list);
        go.SetActive(true);
        return list;
    }

    /// <summary>The side stories: two nodes under a button group.</summary>
    public static subStoryDialog SideStories(Transform parent)
    {
        GameObject go = UI("substory", parent);
        go.SetActive(false);
        subStoryDialog dialog = go.AddComponent<subStoryDialog>();
        dialog.nodeGroup = UI("nodes", go.transform, typeof(ButtonGroup));
        for (int i = 0; i < 2; i++)
        {
            // Each node is a copy of a new prefab and is added both to nodeList and to the group's
            // buttons, so the node list and the navigation share the same two objects.
            GameObject node = UnityEngine.Object.Instantiate(NodePrefab(), dialog.nodeGroup.transform);
            dialog.nodeList.Add(node);
            dialog.nodeGroup.GetComponent<ButtonGroup>().buttonList.Add(node);
        }
        Wire(dialog);
        go.SetActive(true);
        return dialog;
    }

    /// <summary>The keyword dictionary: the group filter, the word list with its word prefab and the detail page.</summary>
    public static KeywordDialog Keywords(Transform parent)
    {
        GameObject go = UI("keyword", parent);
        go.SetActive(false);
        KeywordDialog dialog = go.AddComponent<KeywordDialog>();
        dialog.scrollObj = UI("scroll", go.transform, typeof(ScrollRect));
        dialog.listupRoot = UI("words", dialog.scrollObj.transform, typeof(ButtonGroup));
        dialog.filterGroup = UI("groups", go.transform, typeof(ButtonGroup));
        // Eleven group filter buttons are laid out in a column under the filter group.
        for (int i = 0; i < 11; i++) dialog.filterGroup.GetComponent<ButtonGroup>().buttonList.Add(UI("group" + i, dialog.filterGroup.transform, typeof(Image)));
        Column(dialog.filterGroup.GetComponent<ButtonGroup>().buttonList);
        dialog.wordDetailScroll = UI("detailScroll", go.transform, typeof(ScrollRect));
        dialog.inforbarObject = UI("infobar", go.transform, typeof(Inforbar));
        dialog.inforbarObject.GetComponent<Inforbar>().textObj = UI("text", dialog.inforbarObject.transform, typeof(Text));
        dialog.blockPrefab = Engine.Prefab("word");
        KeywordBlock block = dialog.blockPrefab.AddComponent<KeywordBlock>();
        dialog.blockPrefab.AddComponent<CanvasGroup>();
        // Clicks on a word go to that block's click method; instantiated copies of the prefab
        // carry their own listener.
        dialog.blockPrefab.AddComponent<Button>().onClick.AddListener(block.click);
        block.textObj = Engine.Prefab("text", block.transform);
        block.textObj.AddComponent<Text>();
        block.newMark = Engine.Prefab("new", block.transform);
        Wire(dialog);
        go.SetActive(true);
        return dialog;
    }

    /// <summary>The flow map: the cell prefab, cursor, chapter plates, block map and arrows.</summary>
    public static FlowMap Flow(Transform parent)
    {
        GameObject go = UI("flowMap", parent);
        go.SetActive(false);
        FlowMap map = go.AddComponent<FlowMap>();
        map.flowBlockPrefab = Engine.Prefab("cell");
        ((RectTransform)map.flowBlockPrefab.transform).sizeDelta = new Vector2(36, 36);
        FlowBlock cell = map.flowBlockPrefab.AddComponent<FlowBlock>();
        map.flowBlockPrefab.AddComponent<spriteBase>();
        cell.sub = Engine.Prefab("sub", cell.transform);
        cell.sub.AddComponent<spriteBase>();
        cell.endMark = Engine.Prefab("end", cell.transform);
        cell.endMark.AddComponent<Image>();
        cell.endMarkList = Sprites("endMark", 3);
        map.mainCursor = UI("cursor", go.transform, typeof(Image), typeof(imageAnimation));
        map.mainCursor.GetComponent<imageAnimation>().imageList = Sprites("cursor", 2);
        foreach (string side in new[] { "L", "R" })
        {
            ChapterPlate plate = UI("plate" + side, go.transform, typeof(ChapterPlate)).GetComponent<ChapterPlate>();
            Wire(plate);
            // The plate objects are stored in mainCursorPlateL and mainCursorPlateR, found by
            // name.
            typeof(FlowMap).GetField("mainCursorPlate" + side).SetValue(map, plate.gameObject);
        }
        Wire(map);
        go.SetActive(true);
        return map;
    }

    /// <summary>
    /// The album: character tabs, the picture list with its block prefab, the viewer, the movie
    /// player, the character, and the button that opens the choice of the character viewer or the
    /// music room.
    /// </summary>
    public static AlbumController Album(Transform parent)
    {
        GameObject go = UI("album", parent);
        go.SetActive(false);
        // The debug object is built and wired before AlbumController is added.
        Wire(UI("dbg", go.transform, typeof(dbg_ReadedScriptAndFlag)).GetComponent<dbg_ReadedScriptAndFlag>());
        AlbumController album = go.AddComponent<AlbumController>();
        album.charaSelectorObjList = new List<GameObject>();
        // There is one character tab for each of the AlbumTable.CharaMax characters.
        for (int i = 0; i < AlbumTable.CharaMax; i++) album.charaSelectorObjList.Add(UI("tab" + i, go.transform, typeof(Image), typeof(Button)));
        album.scrollObj = UI("scroll", go.transform, typeof(ScrollRect));
        album.albumRoot = UI("pictures", album.scrollObj.transform);
        album.albumPrefab = Engine.Prefab("picture");
        album.albumPrefab.AddComponent<CanvasGroup>();
        AlbumBlock block = album.albumPrefab.AddComponent<AlbumBlock>();
        block.baseImage = Engine.Prefab("image", block.transform);
        block.baseImage.AddComponent<spriteBase>();
        foreach (string f in new[] { "frame", "frameOn", "extent" })
            typeof(AlbumBlock).GetField(f).SetValue(block, Engine.Prefab(f, block.transform));
        album.cgViewerObj = UI("viewer", go.transform, typeof(AlbumViewer));
        album.cgViewerObj.GetComponent<AlbumViewer>().imageObj = UI("image", album.cgViewerObj.transform, typeof(Image));
        album.cgViewerObj.SetActive(false);
        album.movieControllerObj = Movie(go.transform).gameObject;
        album.infobarObj = UI("infobar", go.transform, typeof(Inforbar));
        // The infobar shows its text on its own object, through the Text added here.
        album.infobarObj.GetComponent<Inforbar>().textObj = album.infobarObj.AddComponent<Text>().gameObject;
        album.charaMain = Chara(go.transform).gameObject;
        album.main_parts = UI("main", go.transform);
        album.charaSoundButtonObj = UI("charaSound", album.main_parts.transform, typeof(Image), typeof(Button));
        album.charaSoundButtonObj.GetComponent<Button>().onClick.AddListener(album.clickCharaSound);
        album.charaSoundButtonObj.transform.localPosition = new Vector3(600, 400, 0);
        album.chara_sound_selectorObj = UI("charaSoundSelector", go.transform);
        album.chara_selectorObj = UI("chara", album.chara_sound_selectorObj.transform, typeof(Image), typeof(Button));
        // Selector 0 opens the character viewer and selector 1 the music room, and both close as a
        // pair with the hidden selector root.
        album.chara_selectorObj.GetComponent<Button>().onClick.AddListener(() => album.StartCharaSound(0));
        album.sound_selectorObj = UI("sound", album.chara_sound_selectorObj.transform, typeof(Image), typeof(Button));
        album.sound_selectorObj.GetComponent<Button>().onClick.AddListener(() => album.StartCharaSound(1));
        Column(new[] { album.chara_selectorObj, album.sound_selectorObj });
        album.chara_sound_selectorObj.SetActive(false);
        // The character viewer drives the album's own character object, passed in rather than
        // built again.
        album.chara_setting_parts = CharaViewer(go.transform, album.charaMain).gameObject;
        album.chara_setting_parts.SetActive(false);
        album.bgmPlayer = MusicRoom(go.transform).gameObject;
        album.bgmPlayer.SetActive(false);
        // Passing CharaMax makes any empty GameObject list that remains get one child per
        // character instead of ten.
        Wire(album, AlbumTable.CharaMax);
        go.SetActive(true);
        return album;
    }

    /// <summary>Lays objects out in a column, one every 120 units, so a pointer falls on one only.</summary>
    public static void Column(IList<GameObject> list)
    {
        // y = -120 × (i + 1): index 0 at -120, index 4 at -600, so the column starts below the
        // parent's origin.
        for (int i = 0; i < list.Count; i++) list[i].transform.localPosition = new Vector3(0, -120 * (i + 1), 0);
    }

    /// <summary>The voice settings page: the character voice buttons and the system voice choices.</summary>
    public static SoundOption SoundPage(Transform parent)
    {
        GameObject go = UI("soundOption", parent);
        go.SetActive(false);
        SoundOption page = go.AddComponent<SoundOption>();
        GameObject charaRow = UI("charaVoices", go.transform, typeof(OptionSelectChara));
        OptionSelectChara chara = charaRow.GetComponent<OptionSelectChara>();
        chara.charaList = new List<GameObject>();
        for (int i = 0; i < 11; i++)
        {
            OptionCharaSoundButton button = UI("voice" + i, charaRow.transform, typeof(OptionCharaSoundButton)).GetComponent<OptionCharaSoundButton>();
            // Buttons are numbered 0–10; the "on" sprite is also the image's starting sprite.
            button.voiceIndex = i;
            button.onSpriteNormal = button.GetComponent<Image>().sprite = Placeholder("voice_on" + i);
            button.offSpriteNormal = Placeholder("voice_off" + i);
            button.selector = UI("selector", button.transform);
            chara.charaList.Add(button.gameObject);
        }
        // Row order: the character voices first, then the system voice checker with 10 choices.
        page.optionList.Add(charaRow);
        page.optionList.Add(Row("systemVoice", go.transform, typeof(OptionSelectChecker), 10));
        // The page's button list holds the same objects as the row's list, not copies.
        page.charaButtonList.AddRange(chara.charaList);
        page.infobarObj = UI("infobar", go.transform, typeof(Inforbar));
        page.infobarObj.GetComponent<Inforbar>().textObj = page.infobarObj.AddComponent<Text>().gameObject;
        Wire(page);
        go.SetActive(true);
        return page;
    }

    /// <summary>The hidden options: seven unlock buttons with their check marks, laid out in a column.</summary>
    public static OpenhideOption HiddenOptions(Transform parent)
    {
        GameObject go = UI("openhide", parent);
        go.SetActive(false);
        OpenhideOption page = go.AddComponent<OpenhideOption>();
        page.buttonGroup = UI("buttons", go.transform, typeof(ButtonGroup));
        ButtonGroup group = page.buttonGroup.GetComponent<ButtonGroup>();
        page.buttonCheckerList = new List<GameObject>();
        for (int i = 0; i < 7; i++)
        {
            GameObject button = UI("unlock" + i, page.buttonGroup.transform, typeof(Image));
            group.buttonList.Add(button);
            // Each unlock button carries its check mark as a child, in the same order as the
            // buttons.
            page.buttonCheckerList.Add(UI("check", button.transform, typeof(OptionDotPart)));
        }
        Column(group.buttonList);
        page.infobarObj = UI("infobar", go.transform, typeof(Inforbar));
        page.infobarObj.GetComponent<Inforbar>().textObj = page.infobarObj.AddComponent<Text>().gameObject;
        go.SetActive(true);
        return page;
    }

    /// <summary>The music room: a list of pieces built from the block prefab.</summary>
    public static AlbumMusicControl MusicRoom(Transform parent)
    {
        GameObject go = UI("music", parent);
        go.SetActive(false);
        AlbumMusicControl music = go.AddComponent<AlbumMusicControl>();
        music.contentRoot = UI("pieces", go.transform, typeof(VerticalLayoutGroup));
        music.bgmBlockPrefab = Engine.Prefab("piece");
        AlbumBGMBlock block = music.bgmBlockPrefab.AddComponent<AlbumBGMBlock>();
        block.text = Engine.Prefab("text", block.transform);
        block.text.AddComponent<Text>();
        block.point = new List<GameObject>();
        // Each piece has three point children.
        for (int i = 0; i < 3; i++) block.point.Add(Engine.Prefab("point" + i, block.transform));
        music.bgmBlockPrefab.AddComponent<Button>().onClick.AddListener(block.click);
        go.SetActive(true);
        return music;
    }

    /// <summary>The character viewer: size, time, pose and face menus, over the album's character.</summary>
    public static AlbumCharaSetController CharaViewer(Transform parent, GameObject chara)
    {
        GameObject go = UI("charaSetting", parent);
        go.SetActive(false);
        AlbumCharaSetController viewer = go.AddComponent<AlbumCharaSetController>();
        foreach (string f in new[] { "sizeMenuObj", "timeMenuObj", "poseMenuObj", "faceMenuObj" })
        {
            AlbumCharaSetMenuItem item = UI(f, go.transform, typeof(AlbumCharaSetMenuItem)).GetComponent<AlbumCharaSetMenuItem>();
            foreach (string o in new[] { "TextImageObj", "TextImageObjL" })
                typeof(AlbumCharaSetMenuItem).GetField(o).SetValue(item, Sprite(o, item.transform));
            // A count of 3 makes each empty GameObject list of the menu item get three children.
            Wire(item, 3);
            // The menu item objects are stored on the viewer under the field names listed above.
            typeof(AlbumCharaSetController).GetField(f).SetValue(viewer, item.gameObject);
        }
        viewer.charaMainObj = chara;
        viewer.noCharaObj = UI("noChara", go.transform, typeof(Image));
        go.SetActive(true);
        return viewer;
    }

    /// <summary>
    /// The option scene: OptionMode opens one of its screens (flow map, option dialog, load,
    /// organise, keywords, side stories, endings) as userDataUtil.optionModeSelect says.
    /// </summary>
    public static OptionMode OptionScene()
    {
        GameObject go = UI("optionMode", null);
        go.SetActive(false);
        OptionMode mode = go.AddComponent<OptionMode>();
        // The mode stays disabled while its screens are built and is enabled again once they are
        // all hidden.
        mode.enabled = false;
        mode.flowMap = Flow(go.transform).gameObject;
        mode.loadDialog = SaveDialog("load", go.transform, 1).gameObject;
        // The organise dialog is a save dialog of type 2, paired with the Seri menu built next.
        mode.seriDialog = SaveDialog("seri", go.transform, 2).gameObject;
        mode.seriSub = Seri(go.transform).gameObject;
        mode.keywordDialog = Keywords(go.transform).gameObject;
        mode.substoryDialog = SideStories(go.transform).gameObject;
        mode.endingDialog = EndingList(go.transform).gameObject;
        mode.optionDailog = Options(go.transform).gameObject;
        // Every screen is hidden before the root is activated, leaving OptionMode to show the
        // screen that userDataUtil.optionModeSelect names.
        foreach (Transform screen in go.transform) screen.gameObject.SetActive(false);
        mode.enabled = true;
        go.SetActive(true);
        return mode;
    }

    /// <summary>The option dialog: the text and sound page, the voice page, and the hidden options with the button that shows them.</summary>
    public static OptionDialog Options(Transform parent)
    {
        GameObject go = UI("optionDialog", parent);
        go.SetActive(false);
        OptionDialog dialog = go.AddComponent<OptionDialog>();
        dialog.mainOption = MainOptionPage(go.transform).gameObject;
        dialog.soundOption = SoundPage(go.transform).gameObject;
        // The text and sound page stays visible; the voice page and the hidden options start
        // hidden.
        dialog.soundOption.SetActive(false);
        GameObject hidden = HiddenOptions(go.transform).gameObject;
        hidden.SetActive(false);
        GameObject open = UI("openHidden", go.transform, typeof(Image), typeof(Button));
        // The button only shows the hidden options; nothing in this builder hides them again.
        open.GetComponent<Button>().onClick.AddListener(() => hidden.SetActive(true));
        open.transform.localPosition = new Vector3(600, 400, 0);
        Wire(dialog);
        go.SetActive(true);
        return dialog;
    }
}
