// The start's game scene: every object that the Unity scene would hold, built in code with the
// inspector values that the scripts need. Art is blank placeholders (named, empty objects).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    // What the host drives and reads; set anew each time the scene is built.
    public static GameObject StartMenu, GameMenu, GameOverPanel, Canvas;
    public static Transform Worlds;
    public static Player Player;
    public static Menu Menu;
    public static shop Shop;
    public static SoundMaster Sounds;
    public static CreateNewWorld Settings;
    public static Slider MusicSlider, SoundSlider;
    public static Dropdown Quality, CreateSpeed;
    public static AudioSource Effects, UISound;
    public static AudioClip Click;

    static readonly string[] WorldNames = { "Forest", "Desert", "Snow", "Night" };
    static readonly string[] FigureNames = { "Cube", "Sphere", "Pyramid" };
    static readonly string[] TextureNames = { "Plain", "Stone", "Gold" };
    static readonly int[] WorldCosts = { 0, 5, 8, 10 };

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = (parent == null ? new Vector3(0, 0, 0) : parent.position) + new Vector3(x, y, z);
        return g;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        Text label = Obj(name, parent.transform).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Lock(GameObject parent, bool locked)
    {
        Image image = Obj("Lock", parent.transform).AddComponent<Image>();
        image.enabled = locked;
        return image;
    }

    static T Named<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    /// <summary>As the engine's serializer does, private [SerializeField] fields are set by name.</summary>
    static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>A big world block: 0 where the next block goes, 1 cell spawn points, 2 the cell
    /// parent, 3 the ground, 4 the big wall's animation.</summary>
    static GameObject Block(string name, Transform parent)
    {
        GameObject block = Obj(name, parent);
        Obj("NextBlock", block.transform, 0, 0, 500);
        GameObject spawns = Obj("CellSpawns", block.transform);
        for (int i = 0; i < 4; i++)
        {
            Obj("CellSpawn", spawns.transform, i % 2 * 80 - 40, 0, i / 2 * 250 + 100);
        }
        Obj("Cells", block.transform);
        Obj("Ground", block.transform);
        Obj("BigWall", block.transform, 0, 0, 480).AddComponent<Animation>();
        return block;
    }

    /// <summary>A wall step: a holder with 0 the floor, 1 the wall (figure spawns 0 and 1, 2 the
    /// frame, 3 the bonus spawn), 2 the main figure spawn, 3 the next step's spawn.</summary>
    static void Step(string name, Transform parent, float y, GameObject[] boosts)
    {
        GameObject step = Obj(name, parent, 0, y, 0);
        step.tag = "GameStep";
        GameObject holder = Obj("Holder", step.transform);
        Obj("Floor", holder.transform);
        GameObject wall = Obj("Wall", holder.transform, 0, 0, 20);
        Obj("LeftFigure", wall.transform, -6, 5, 0);
        Obj("RightFigure", wall.transform, 6, 5, 0);
        Obj("Frame", wall.transform);
        Obj("BonusSpawn", wall.transform, 0, 12, 0);
        wall.AddComponent<MeshRenderer>();
        wall.AddComponent<wallScript>().Boosts = boosts;
        Obj("FigureSpawn", holder.transform, 0, 5, 0);
        Obj("NextStep", holder.transform, 0, 0, 50);
    }

    public static void Build()
    {
        GameObject music = Obj("Music");
        music.tag = "music";
        AudioSource musicSource = music.AddComponent<AudioSource>();
        music.AddComponent<dontDestroyOnload>();

        GameObject worldSettings = Obj("WorldSettings");
        worldSettings.tag = "CreateWorldSettings";
        Settings = worldSettings.AddComponent<CreateNewWorld>();
        Settings.Sun = Obj("Sun", null, 0, 200, 0).AddComponent<Light>();
        propsManager props = Obj("PropsManager").AddComponent<propsManager>();
        FigureManager figures = Obj("FigureManager").AddComponent<FigureManager>();
        GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();

        // Templates that the scripts copy, under an inactive holder: no messages, never found.
        GameObject templates = Obj("Templates");
        templates.SetActive(false);
        figures.Figures = new GameObject[3];
        figures.GameFigures = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            figures.Figures[i] = Obj(FigureNames[i], templates.transform);
            for (int p = 0; p < 4; p++)
            {
                Obj("Piece", figures.Figures[i].transform, 0, p, 0).AddComponent<Rigidbody>().isKinematic = true;
            }
            figures.GameFigures[i] = Obj(FigureNames[i], templates.transform);
            figures.GameFigures[i].AddComponent<MeshRenderer>();
            figures.GameFigures[i].AddComponent<Animator>();
        }
        GameObject[] boosts = { Obj("TimeBonus", templates.transform), Obj("ScoreBonus", templates.transform) };
        foreach (GameObject boost in boosts)
        {
            boost.AddComponent<Animator>().enabled = false;
        }
        Settings.WorldTypes = new WorldType[4];
        props.props = new Props[4];
        for (int w = 0; w < 4; w++)
        {
            string world = WorldNames[w];
            props.props[w] = new Props
            {
                Trees = new[] { Obj(world + " Tree", templates.transform), Obj(world + " Pine", templates.transform) },
                bushs = new[] { Obj(world + " Bush", templates.transform) },
                grass = new[] { Obj(world + " Grass", templates.transform) }
            };
            GameObject[] cells = new GameObject[2];
            for (int c = 0; c < cells.Length; c++)
            {
                cells[c] = Obj(world + " Cell", templates.transform);
                GameObject propSpawns = Obj("PropSpawns", cells[c].transform);
                for (int s = 0; s < 3; s++)
                {
                    Obj("PropSpawn", propSpawns.transform, s * 10, 0, 0);
                }
                CellProps cellProps = cells[c].AddComponent<CellProps>();
                cellProps.PM = props;
                cellProps.CNW = Settings;
            }
            GameObject bigCell = Block(world + " Block", templates.transform);
            bigCell.AddComponent<CreateNewWorld>();
            Settings.WorldTypes[w] = new WorldType { BigCell = bigCell, Cells = cells };
        }

        Worlds = Obj("Worlds").transform;
        CreateNewWorld firstWorld = Block("Forest Block", Worlds).AddComponent<CreateNewWorld>();
        firstWorld.IsGameObj = true;
        firstWorld.IsFirstWorld = true;

        // Child 0 is the step that SpawnNewStep copies (the first GameStep created), child 1 the first played.
        Transform wallParent = Obj("WallParent").transform;
        Step("StepTemplate", wallParent, -1000, boosts);
        Step("Step", wallParent, 0, boosts);
        GameObject camera = Obj("Camera", null, 0, 16, -30);

        Canvas = Obj("Canvas");
        StartMenu = Obj("StartMenu", Canvas.transform);
        Text maxScoreText = Label(StartMenu, "MaxScore", "MAX SCORE:0");
        GameObject shopPanel = Obj("Shop", StartMenu.transform);
        Text shopMoney = Label(shopPanel, "Money", "MONEY:0");
        Label(shopPanel, "Worlds", "WORLDS:");
        Text[] worldLabels = new Text[4];
        Image[] worldLocks = new Image[4];
        for (int w = 0; w < 4; w++)
        {
            GameObject button = Obj(WorldNames[w], shopPanel.transform);
            worldLabels[w] = Label(button, "Label", w == 0 ? "SELECTED" : "BUY " + WorldCosts[w]);
            worldLocks[w] = Lock(button, w != 0);
        }
        Label(shopPanel, "Figures", "FIGURES:");
        Text[] figureLabels = new Text[3];
        Image[] figureLocks = new Image[3];
        for (int f = 0; f < 3; f++)
        {
            GameObject button = Obj(TextureNames[f], shopPanel.transform);
            figureLabels[f] = Label(button, "Label", f == 0 ? "FREE" : "BUY 30");
            figureLocks[f] = Lock(button, true);
        }

        GameObject settingsPanel = Obj("Settings", StartMenu.transform);
        settingsPanel.AddComponent<settings>();
        Quality = Obj("Quality", settingsPanel.transform).AddComponent<Dropdown>();
        CreateSpeed = Obj("Speed", settingsPanel.transform).AddComponent<Dropdown>();
        MusicSlider = Obj("Music", settingsPanel.transform).AddComponent<Slider>();
        SoundSlider = Obj("Sound", settingsPanel.transform).AddComponent<Slider>();
        MusicSlider.value = 1;
        SoundSlider.value = 1;

        GameObject achievementsPanel = Obj("Achievements", StartMenu.transform);
        achivment[] entries = new achivment[3];
        for (int a = 0; a < 3; a++)
        {
            GameObject entry = Obj("Achievement", achievementsPanel.transform);
            entries[a] = new achivment
            {
                NeedText = Label(entry, "Need", a == 2 ? "NEED:BUY ALL IN SHOP 0/1" : "NEED:"),
                CompleteSlider = Obj("Progress", entry.transform).AddComponent<Slider>(),
                needRecord = a == 0 ? new[] { 5, 10, 25, 50 } : new int[0],
                needSucces = a == 1 ? new[] { 10, 50, 100, 500 } : new int[0],
                Another = a == 2
            };
        }

        GameMenu = Obj("GameMenu", Canvas.transform);
        Text secText = Label(GameMenu, "Sec", "SEC:5.0");
        Text lvlText = Label(GameMenu, "Score", "SCORE:1");
        GameObject bonusPanel = Obj("Bonus", GameMenu.transform);
        Text bonusText = Label(bonusPanel, "BonusTime", "");
        bonusPanel.SetActive(false);
        GameMenu.SetActive(false);

        GameOverPanel = Obj("GameOver", Canvas.transform);
        Text overScore = Label(GameOverPanel, "Score", "SCORE:0");
        Text overBest = Label(GameOverPanel, "BestScore", "BEST SCORE:0");
        Text overMoney = Label(GameOverPanel, "Money", "MONEY:+0");
        GameObject newBest = Label(GameOverPanel, "NewBest", "NEW BEST SCORE!").gameObject;
        newBest.SetActive(false);
        GameOverPanel.SetActive(false);

        Player = Obj("Player").AddComponent<Player>();
        Save save = Obj("Save").AddComponent<Save>();
        Shop = Obj("Shop").AddComponent<shop>();
        ChangeSkin changeSkin = Obj("ChangeSkin").AddComponent<ChangeSkin>();
        achivments achievements = Obj("Achivments").AddComponent<achivments>();
        GameObject soundObject = Obj("SoundMaster");
        Sounds = soundObject.AddComponent<SoundMaster>();
        Effects = Obj("Effects", soundObject.transform).AddComponent<AudioSource>();
        UISound = Obj("UI", soundObject.transform).AddComponent<AudioSource>();
        Menu = Obj("Menu").AddComponent<Menu>();
        GameUI gameUI = Obj("GameUI").AddComponent<GameUI>();

        Player.save = save;
        Player.GM = gameManager;
        Player.FM = figures;
        Player.GameUI = gameUI;
        Player.Shop = Shop;
        Player.ach = achievements;
        Player.Sounds = Sounds;
        Player.WallParent = wallParent;
        Player.FigureMat = new[] { Named<Material>(TextureNames[0]), Named<Material>(TextureNames[1]), Named<Material>(TextureNames[2]) };
        Player.Camera = camera;
        Player.GameOverPanel = GameOverPanel;
        Player.GameMenu = GameMenu;

        save.player = Player;
        save.shop = Shop;
        save.ach = achievements;
        save.gameUI = gameUI;

        Shop.CS = changeSkin;
        Shop.Music = Sounds;
        Shop.MoneyText = new[] { shopMoney };
        Shop.WorldTypesCost = WorldCosts;
        Shop.WorldTypesBuy = new[] { true, false, false, false };
        Shop.ButtonText = worldLabels;
        Shop.BlockImg = worldLocks;
        Shop.FigureTextureBuy = new bool[3];
        Shop.ButtonTextFigure = figureLabels;
        Shop.BlockImgFigure = figureLocks;

        changeSkin.CNW = Settings;
        changeSkin.player = Player;

        entries[2].shop = Shop;
        achievements.ach = entries;

        Sounds.CNW = Settings;
        Serialize(Sounds, "music", musicSource);
        Serialize(Sounds, "sound", Effects);
        Serialize(Sounds, "UI", UISound);
        Serialize(Sounds, "MusicSlider", MusicSlider);
        Serialize(Sounds, "SoundSlider", SoundSlider);
        Sounds.StoneDistruct = Named<AudioClip>("wall break");
        Sounds.BonusClip = Named<AudioClip>("bonus");
        Sounds.GameOverClip = Named<AudioClip>("game over");
        Sounds.Musics = new AudioClip[4];
        for (int w = 0; w < 4; w++)
        {
            Sounds.Musics[w] = Named<AudioClip>(WorldNames[w] + " music");
        }
        Click = Named<AudioClip>("click");
        MusicSlider.onValueChanged.AddListener(value => Sounds.MusicChange());
        SoundSlider.onValueChanged.AddListener(value => Sounds.SoundChange());

        Menu.player = Player;
        Menu.CNW = firstWorld;
        Menu.StartMenu = StartMenu;
        Menu.GameMenu = GameMenu;
        Menu.Quality = Quality;
        Menu.CreateSpeed = CreateSpeed;
        Quality.onValueChanged.AddListener(value => Menu.ChangeQuality());
        CreateSpeed.onValueChanged.AddListener(value => Menu.ChangeCreateSpeed());

        gameUI.player = Player;
        gameUI.BestScoreText = overBest;
        gameUI.ScoreText = overScore;
        gameUI.IsBestScore = newBest;
        gameUI.SecText = secText;
        gameUI.LvlText = lvlText;
        gameUI.MaxScoreText = maxScoreText;
        gameUI.MoneyText = overMoney;
        gameUI.BoostEff = bonusPanel;
        gameUI.BoostTextTime = bonusText;
    }
}
