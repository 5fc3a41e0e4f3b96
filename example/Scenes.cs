// The scenes, as Unity's scene files would hold them: each builder makes its scene's objects in
// code and sets the public fields of their scripts. Art is a blank placeholder: an object with its
// component and nothing drawn.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder for Engine.Load. Load looks the name up in a dictionary
    /// and throws on a name never registered, so this must run before the first load. A name
    /// registered twice keeps its later builder.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Start", BuildStart);
        Engine.Register("Home", BuildHome);
        Engine.Register("Drinking", BuildDrinking);
        Engine.Register("Fold", BuildFold);
        Engine.Register("Ftoor", BuildFtoor);
        Engine.Register("Line", BuildLine);
        Engine.Register("Lqma", BuildLqma);
        Engine.Register("Score", BuildScore);
    }

    /// <summary>
    /// Engine.Wake does nothing while Engine.Building is set, and Engine.Load wakes the active
    /// roots only after the builder returns. So fields set after AddComponent are in place before
    /// any Awake runs, and an object made inactive is not woken, nor are its children.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Obj(name, parent: parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the added RectTransform, the type HomeManger's button fields take, placed x units
    /// sideways from its panel: -200 for each No button and 200 for each Yes.
    /// </summary>
    static RectTransform Button(string name, float x, GameObject parent)
    {
        GameObject o = Obj(name, parent: parent);
        RectTransform rect = o.AddComponent<RectTransform>();
        rect.localPosition = new Vector3(x, 0);
        return rect;
    }

    static void Camera()
    {
        GameObject o = Obj("Main Camera");
        o.tag = "MainCamera";
        // With the stub's 1920 by 1080 screen and size 5, one world unit is 108 pixels. Screen
        // (960, 540) maps to world (0, 0), so a tap at (1068, 540) lands at (1, 0) for scripts
        // that convert the pointer through Camera.main.
        o.transform.localPosition = new Vector3(0, 0, -10);
        o.AddComponent<Camera>();
    }

    static void LevelShifter(string level, float after)
    {
        levelShifter shifter = Obj("LevelShifter").AddComponent<levelShifter>();
        shifter.LevelName = level;
        shifter.LoadAfter = after;
    }

    /// <summary>A title that shows its Ar or Eng child by the saved language.</summary>
    static GameObject Bilingual(string name)
    {
        GameObject o = Obj(name);
        Obj("Ar", parent: o);
        Obj("Eng", parent: o);
        o.AddComponent<Languge>();
        return o;
    }

    /// <summary>What every mini-game has: camera, pause button, instruction and the time bar.</summary>
    static RectTransform MiniGame()
    {
        // Each mini-game scene calls this and stores the CountDown it returns in its manager's
        // CountDown field. At y 4.5 the bar sits just inside the top of a size-5 view, whose top
        // edge is at 5.
        Camera();
        Obj("Pause").AddComponent<pauseManger>();
        Bilingual("Instruction").AddComponent<AutoHide>().Timer = 1;
        return Obj("CountDown", 0, 4.5f).AddComponent<RectTransform>();
    }

    static void BuildStart()
    {
        Camera();
        // MainManger must keep this object name, since its Awake and ScoreManger look it up by
        // that name.
        Obj("MainManger").AddComponent<MainManger>();
        Obj("AdsManger").AddComponent<AdsManger>();
        Obj("AnalyticsService").AddComponent<AnalyticsService>();
        LevelShifter("Home", 1);
    }

    static void BuildHome()
    {
        Camera();
        HomeManger Home = Obj("HomeManger").AddComponent<HomeManger>();
        // The unlock labels live under UnlockPopup, Frame, Body. UnlockPopup starts inactive, so
        // nothing under it wakes at load or shows in look until it is activated.
        GameObject Body = Obj("Body", parent: Obj("Frame", parent: Obj("UnlockPopup", active: false)));
        Home.PopTxtReqPointAr = Label("TextAr", "اجمع * نقطة لفتح لعبة جديدة", Body);
        Home.PopTxtReqPointEng = Label("TextEng", "Collect * points to unlock a new game", Body);
        Home.PopReqPoint = Obj("PointsPopup", active: false);
        Home.ReqScoreTxt = Label("ReqScore", "", Home.PopReqPoint);
        Home.MuteMusicIcon = Obj("MusicButton").AddComponent<Image>();
        Home.MuteFxIcon = Obj("FxButton").AddComponent<Image>();
        // Sprites here are names only, which is what look prints for them.
        Home.Music1 = new Sprite("MusicOn");
        Home.Music2 = new Sprite("MusicOff");
        Home.Fx1 = new Sprite("FxOn");
        Home.Fx2 = new Sprite("FxOff");
        Home.ArStrock = Obj("ArStroke");
        Home.EngStrock = Obj("EngStroke");
        Home.Buttons = new[] { Obj("PlayButton"), Obj("ShareButton") };
        Home.Best = Obj("Best", active: false);
        Home.ExitPanel = Obj("ExitPanel", active: false);
        Home.NoButton = Button("NoButton", -200, Home.ExitPanel);
        Home.YesButton = Button("YesButton", 200, Home.ExitPanel);
        Home.ResetPanel = Obj("ResetPanel", active: false);
        Home.ReNoButton = Button("ReNoButton", -200, Home.ResetPanel);
        Home.ReYesButton = Button("ReYesButton", 200, Home.ResetPanel);
        Home.NoAdsButton = Obj("NoAdsButton");
        Home.HomeButtons = Obj("HomeButtons").AddComponent<RectTransform>();
        Home.NewGamePanel = Obj("PromotionPanel", active: false).AddComponent<Animator>();
        Home.NewGameBtn = Obj("PromotionButton", active: false);
        Bilingual("Title");
        Label("Greeting", "مَرْحَبًا 1447").gameObject.AddComponent<ArabicFix>();
        GameObject Sign = Obj("Sign");
        Sign.AddComponent<TextMesh>();
        Fix3dTextCS SignText = Sign.AddComponent<Fix3dTextCS>();
        SignText.text = "نِقَاط 5";
        SignText.tashkeel = false;
        GameObject Hint = Obj("Hint");
        Hint.AddComponent<GUIText>();
        Hint.AddComponent<FixGUITextCS>().text = "اِلْعَب 2026";
    }

    static void BuildDrinking()
    {
        DrinkingManger Drink = Obj("DrinkingManger").AddComponent<DrinkingManger>();
        Drink.CountDown = MiniGame();
        Drink.OldAthan = Obj("Sunset");
        Drink.Athan = Obj("Athan", active: false);
        Drink.DrinkAnimator = Obj("Drinker").AddComponent<Animator>();
        Drink.Filler = Obj("Filler");
        Drink.Filler.AddComponent<Animator>();
        Drink.DrinkFill = Obj("DrinkFill").AddComponent<Image>();
        // Image fill runs from 0 to 1, so the drink starts 0.3 full.
        Drink.DrinkFill.fillAmount = 0.3f;
        // Ice at y 1 sits 2 units above Juice at y -1, and Juice's 0.5 y-scale halves only its
        // height.
        GameObject Ice = Obj("Ice", 0, 1);
        Ice.AddComponent<Rigidbody2D>();
        Ice.AddComponent<iceFLoating>();
        GameObject Juice = Obj("Juice", 0, -1);
        Juice.transform.localScale = new Vector3(1, 0.5f, 1);
        Juice.AddComponent<Collider2D>();
        Juice.AddComponent<Collision2D>();
    }

    static void BuildFold()
    {
        FoldManger Fold = Obj("FoldManger").AddComponent<FoldManger>();
        Fold.CountDown = MiniGame();
        Fold.AllTheGame = Obj("AllTheGame");
        // The three levels hold 1, 2 and 3 pastries, and all start active under AllTheGame.
        Fold.Level1 = Pastries("Level1", Fold.AllTheGame, 0);
        Fold.Level2 = Pastries("Level2", Fold.AllTheGame, -3, 3);
        Fold.Level3 = Pastries("Level3", Fold.AllTheGame, -4, 0, 4);
        Fold.LoseAnimGrp = Obj("EndAnim", active: false).AddComponent<Animator>();
    }

    static GameObject Pastries(string name, GameObject parent, params float[] xs)
    {
        // Each x gives one pastry at (x, 0), named Pastry1 upward and tagged smposk; Level3's xs
        // of -4, 0 and 4 give Pastry1 at -4, Pastry2 at 0 and Pastry3 at 4. SmposkFolding takes a
        // press within 1 unit, so pastries of one level, 4 or more apart, never answer the same
        // press.
        GameObject Level = Obj(name, parent: parent);
        for (int i = 0; i < xs.Length; i++)
        {
            GameObject Pastry = Obj("Pastry" + (i + 1), xs[i], 0, Level);
            Pastry.tag = "smposk";
            Pastry.AddComponent<SmposkFolding>();
        }
        return Level;
    }

    static void BuildFtoor()
    {
        FtoorManger Ftoor = Obj("FtoorManger").AddComponent<FtoorManger>();
        Ftoor.CountDown = MiniGame();
        Ftoor.EatOpj = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Diners stand at x -4, 0 and 4 (from -4 + 4 * i) and y -2, each with an inactive
            // Happy child.
            Ftoor.EatOpj[i] = Obj("Diner" + (i + 1), -4 + 4 * i, -2);
            Ftoor.EatOpj[i].AddComponent<Animator>();
            Obj("Happy", parent: Ftoor.EatOpj[i], active: false);
        }
        Ftoor.Splyer = Obj("Server", 0, 3);
        Obj("ServerArt", parent: Ftoor.Splyer).AddComponent<Animator>();
        Ftoor.Poses = new[] { Obj("PoseLeft", -7, 3).transform, Obj("PoseRight", 7, 3).transform };
        // The Food template sits under an inactive Prefabs root, so it stays out of ActiveObjects:
        // no frame updates it, and look does not list it.
        Ftoor.FoodPre = Obj("Food", parent: Obj("Prefabs", active: false));
    }

    static void BuildLine()
    {
        InputManger Line = Obj("InputManger").AddComponent<InputManger>();
        Line.CountDown = MiniGame();
        // Dot is kept the same way as Ftoor's Food, under an inactive Prefabs root.
        Line.Drow = Obj("Dot", parent: Obj("Prefabs", active: false));
        Line.Drow.AddComponent<Renderer>();
        Line.shader = new Material("LineMaterial");
        Line.Width = 0.1f;
        // Both target lines are built inactive. Line1 runs flat from (-3, 0) to (3, 0), and Line2
        // from (-3, -2) to (3, 2).
        Line.GameLines = new[] { Target("Line1", 3, 0), Target("Line2", 3, 2) };
        Line.Suffer = Obj("Sufferer");
        Line.WinLoseClip = Obj("EndClip", active: false).AddComponent<Animator>();
    }

    /// <summary>A target line from (-x, -y) to (x, y), its 16 points less than 0.5 apart.</summary>
    static GameLine Target(string name, float x, float y)
    {
        GameLine Target = Obj(name, active: false).AddComponent<GameLine>();
        for (int i = 0; i < 16; i++)
        {
            // Steps of 2x/15 and 2y/15 over i from 0 to 15 end at (x, y). For Line2 a step is
            // (0.4, 0.267), about 0.48 long.
            Target.pointList.Add(new Vector3(-x + i * x * 2 / 15, -y + i * y * 2 / 15));
        }
        return Target;
    }

    static void BuildLqma()
    {
        LqmaManger Lqma = Obj("LqmaManger").AddComponent<LqmaManger>();
        Lqma.CountDown = MiniGame();
        Lqma.DayWindow = Obj("DayWindow");
        Lqma.NightWindow = Obj("NightWindow");
        Lqma.AllTheGame = Obj("AllTheGame");
        for (int i = 0; i < 4; i++)
        {
            // Pieces step 2 right and 0.5 down, at (-3, -1), (-1, -1.5), (1, -2) and (3, -2.5),
            // each tagged Lqma with an Art child.
            GameObject Piece = Obj("Piece" + (i + 1), -3 + 2 * i, -1 - 0.5f * i, Lqma.AllTheGame);
            Piece.tag = "Lqma";
            GameObject Art = Obj("Art", parent: Piece);
            Art.AddComponent<Animator>();
            Art.AddComponent<Renderer>();
        }
        Lqma.LoseSlap = Obj("Slap", active: false);
        Lqma.WinAnimGrp = Obj("WinAnim", active: false).AddComponent<Animator>();
        Lqma.Athan = Obj("Athan", active: false);
        Lqma.AthanOld = Obj("Sunset");
    }

    static void BuildScore()
    {
        Camera();
        // Score builds no MainManger. ScoreManger looks up the one kept from Start by name, so
        // this scene relies on Start having loaded earlier in the run.
        Obj("ScoreManger").AddComponent<ScoreManger>();
        LevelShifter("Home", 5);
    }
}
