// The host's scenes and resources, built in code in place of Unity's scene and prefab files.
// The objects that the scripts look up carry the names they look for; the art is left blank.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Fills the resource table and the scene table, which Engine.LoadScene looks builders up in by
    /// name, so Host.Boot runs it before loading "start". The resources are made while no scene is
    /// being built, so they join no scene's roots: GameObject.Find cannot reach them, and their
    /// behaviours are not woken, being outside any active hierarchy.
    /// </summary>
    public static void Register()
    {
        // Twenty wall prefabs, "map1a" to "map10b"; both types of a stage share one width, 300 +
        // 10 × stage, so stage 3 gives 330 and stage 10 gives 400.
        for (int stage = 1; stage <= 10; stage++)
            foreach (var type in new[] { "a", "b" }) Resources.Add("Prefabs/map" + stage + type, Wall("map" + stage + type, 300 + 10 * stage));
        var kill = Make("KillEffect");
        Make("particles", kill).AddComponent<ParticleAnimator>();
        Resources.Add("Prefabs/Effect/KillEffect", kill);
        Resources.Add("Prefabs/1001 description", Make("1001 description"));
        Resources.Add("Prefabs/1002 item", Page("1002 item"));
        Resources.Add("Prefabs/1003 ending", Page("1003 ending"));
        // Six empty animator controllers, only named "mode1" to "mode6".
        for (int mode = 1; mode <= 6; mode++) Resources.Add("anim/mode" + mode, new RuntimeAnimatorController { name = "mode" + mode });

        // Each builder runs again on every load of its scene, with Engine.building set, so every
        // object made in it is a new root of that scene; "start" builds only the object carrying
        // _CIGM.
        Engine.AddScene("start", () => Make("CIGM").AddComponent<_CIGM>());
        Engine.AddScene("menu", Menu);
        Engine.AddScene("game", Game);
        Engine.AddScene("loading", Loading);
        Engine.AddScene("select", Select);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        // During a build the constructor makes the object a root; setting a parent then takes it
        // out of the roots again.
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick = null, bool active = true)
    {
        var button = Make(name, parent, active).AddComponent<UIButton>();
        if (onClick != null) EventDelegate.Add(button.onClick, onClick);
        return button;
    }

    static UILabel Label(string name, GameObject parent) => Make(name, parent).AddComponent<UILabel>();

    static T Tween<T>(GameObject go) where T : UITweener, new()
    {
        var tween = go.AddComponent<T>();
        // Left enabled, the tween would run its Update from the first frame and move its value
        // from its start toward its end on its own; disabled, it waits for PlayForward.
        tween.enabled = false;
        return tween;
    }

    /// <summary>The camera, with one music source for each given count.</summary>
    static void MainCamera(int sources)
    {
        var camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        // One AudioSource per requested source; the menu asks for one, the game for six.
        for (int i = 0; i < sources; i++) camera.AddComponent<AudioSource>();
    }

    /// <summary>UI objects sit under a root scaled to 800 units high, as the camera's world is 2 high.</summary>
    static GameObject Root()
    {
        var root = Make("root");
        // 0.0025 per unit: with the root at the origin, a child at local y 400 lands at world y
        // 0.0025 × 400 = 1 through Transform.position.
        root.transform.localScale = new Vector3(2 / 800f, 2 / 800f, 1);
        return root;
    }

    static GameObject Wall(string name, int width)
    {
        // The Collider2D is what Host.Hit passes to the player; the TweenPosition starts disabled,
        // like every tween made by Tween.
        var wall = Make(name);
        wall.AddComponent<UITexture>().width = width;
        Tween<TweenPosition>(wall);
        wall.AddComponent<Collider2D>();
        Make("edge", wall).AddComponent<UISprite>();
        return wall;
    }

    /// <summary>A menu page: child 0 the open view, child 1 the locked view.</summary>
    static GameObject Page(string name)
    {
        // Child 0 and child 1 follow the order of the two Make calls below; swapping those calls
        // swaps the views.
        var page = Make(name);
        var open = Make("open", page);
        Label("23 ModeLabel", open);
        Label("24 ModeName", open);
        Label("40 desc", open);
        Make("10 Point", open);
        Button("30 StartBtn", open);
        var locked = Make("lock", page);
        Label("25 label", locked);
        Make("10 Lock", locked).AddComponent<Animator>();
        Button("30 LockBtn", locked);
        return page;
    }

    /// <summary>
    /// "settingBtn" and "closeBtn" get no click callback here, unlike leftBtn and rightBtn, which
    /// call the manager's LeftClick and RightClick.
    /// </summary>
    static void Menu()
    {
        MainCamera(1);
        var go = Make("MenuManager");
        var menu = go.AddComponent<MenuManager>();
        for (int i = 0; i < 3; i++) go.AddComponent<AudioSource>();
        menu.root = Root();
        menu.leftBtn = Button("leftBtn", menu.root, menu.LeftClick);
        menu.rightBtn = Button("rightBtn", menu.root, menu.RightClick);
        menu.settingBtn = Button("settingBtn", menu.root).gameObject;
        // Made inactive, so the slider, toggles and close button inside it cannot be found by
        // name, clicked or set until the container is shown.
        menu.settingContainer = Make("settingContainer", menu.root, false);
        menu.settingCloseBtn = Button("closeBtn", menu.settingContainer).gameObject;
        menu.settingSlider = Make("settingSlider", menu.settingContainer).AddComponent<UISlider>();
        menu.effectToggle = Make("effectToggle", menu.settingContainer).AddComponent<UIToggle>();
        menu.bgToggle = Make("bgToggle", menu.settingContainer).AddComponent<UIToggle>();
        menu.mission = Button("mission", menu.root);
        menu.rank = Button("rank", menu.root);
    }

    /// <summary>A hidden result panel whose disabled button runs onClick, with its labels and ranking button.</summary>
    static GameObject Panel(string name, GameObject root, EventDelegate.Callback onClick, string ranking, params string[] labels)
    {
        var panel = Button(name, root, onClick, false);
        // With the UIButton component disabled, isEnabled is false, so Host.Click ignores the
        // panel until the component is enabled; being inactive as well, it is hidden from Find.
        panel.enabled = false;
        foreach (var label in labels) Label(label, panel.gameObject);
        Button(ranking, panel.gameObject);
        return panel.gameObject;
    }

    static void Game()
    {
        MainCamera(6);
        var go = Make("GM");
        var gm = go.AddComponent<_GM>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AudioSource>();
        var root = Root();
        var background = Make("background", root);
        background.AddComponent<UISprite>();
        // Empty at build time; Host.Hit waits up to 200 frames for a first child here and hands
        // that child's Collider2D to the player.
        gm.mapRoot = Make("mapRoot", root);
        Tween<TweenRotation>(gm.mapRoot);
        var guide = Make("guide", root);
        guide.AddComponent<UISprite>();
        gm.guideAlphaAnim = Tween<TweenAlpha>(guide);
        gm.playerContainer = Make("playerContainer", root);
        gm.player = Make("player", gm.playerContainer);
        gm.player.AddComponent<UISprite>();
        Tween<TweenColor>(gm.player).to = new Color(1, 1, 1, 1);
        gm.player.AddComponent<Animator>();
        gm.player.AddComponent<AudioSource>();
        gm.player.AddComponent<Collider2D>();
        var playerGm = gm.player.AddComponent<PlayerGm>();
        // Both player scripts get the GM object itself, not its _GM component.
        playerGm.gameManager = go;
        // This TweenColor lives on the background, so it tints the background's sprite, not the
        // player's.
        playerGm.backgroundTwColor = Tween<TweenColor>(background);
        gm.player.AddComponent<PlayerTouchController>().gameManager = go;
        gm.pointLabel = Make("pointLabel", root);
        gm.pointLabel.AddComponent<UILabel>();
        Tween<TweenScale>(gm.pointLabel);
        gm.pointLabel.AddComponent<PointLableCtr>();
        gm.messageLabel = Make("messageLabel", root);
        gm.messageLabel.AddComponent<UILabel>();
        Tween<TweenPosition>(gm.messageLabel);
        gm.messageLabel.AddComponent<MessageCtr>();
        gm.bottom = Make("bottom", root);
        // "result" and "newRankResult" both call Restart; "openResult" calls NewMode instead.
        gm.result = Panel("result", root, gm.Restart, "55 Ranking", "51 ModeName", "52 Score", "53 Next");
        gm.newRankResult = Panel("newRankResult", root, gm.Restart, "58 Ranking", "56 Score");
        gm.openResult = Panel("openResult", root, gm.NewMode, "62 Ranking");
        var adLock = Button("adLock", root, null, false);
        adLock.enabled = false;
        gm.adLock = adLock.gameObject;
        // These two are the only active, clickable buttons built in the game scene.
        Button("menuBtn", root, gm.GoMenu);
        Button("rankingBtn", root, gm.GoRanking);
    }

    static void Loading()
    {
        var root = Root();
        var loading = Make("LoadingGm", root).AddComponent<LoadingGm>();
        loading.ScriptPercent = Make("ScriptPercent", root).AddComponent<UISlider>();
        loading.textScript = Label("textScript", root);
    }

    /// <summary>The paging grid: a description page, the six mode buttons "01 mode".."06 mode", an ending page.</summary>
    static void Select()
    {
        var root = Root();
        var scroll = Make("ScrollMg", root).AddComponent<ScrollMg>();
        var grid = Make("grid", root);
        scroll.grid = grid.AddComponent<UIGrid>();
        scroll.grid.cellWidth = 450;
        // At Engine.deltaTime 0.02, a 0.2-second move takes 10 frames.
        Tween<TweenPosition>(grid).duration = 0.2f;
        // Eight cells, 0 to 7, each placed directly at x = i × 450, so "03 mode" sits at 1350 and
        // "07 ending" at 3150.
        for (int i = 0; i <= 7; i++)
        {
            GameObject page;
            if (i == 0 || i == 7) page = Make(i == 0 ? "00 description" : "07 ending", grid);
            else
            {
                var button = Button("0" + i + " mode", grid);
                // Each mode button gets its own StartSceneGm, whose GameLoad is the click
                // callback.
                EventDelegate.Add(button.onClick, button.gameObject.AddComponent<StartSceneGm>().GameLoad);
                page = button.gameObject;
            }
            page.transform.localPosition = new Vector3(i * scroll.grid.cellWidth, 0);
        }
        scroll.leftBtn = Button("leftBtn", root, scroll.LeftClick);
        scroll.leftBtn.gameObject.AddComponent<AudioSource>();
        scroll.rightBtn = Button("rightBtn", root, scroll.RightClick);
        scroll.rightBtn.gameObject.AddComponent<AudioSource>();
    }
}
