// Builds each screen's objects as its Unity scene would: the objects the scripts look up by name,
// the public fields wired. Positions are viewport fractions, pixel insets in the layout's 800 x 480.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// x and y are a viewport fraction for the transform and the inset gives the size in pixels; at
    /// the 1280 x 720 screen, x 0.4, y 0.05 and width 100 cover pixels 512 to 612 across and 36 to
    /// 76 up.
    /// </summary>
    static GUITexture Gui(string name, float x, float y, float width = 80, float height = 40)
    {
        GUITexture gui = new GameObject(name).AddComponent<GUITexture>();
        gui.transform.position = new Vector3(x, y, 0);
        gui.pixelInset = new Rect(0, 0, width, height);
        return gui;
    }

    /// <summary>
    /// A text label without a position, since only its text is read.
    /// </summary>
    static GUIText Text(string name) => new GameObject(name).AddComponent<GUIText>();

    // a click, one frame long, in the middle of the named button
    public static void Click(string name) =>
        UnityLoop.Click(GameObject.Find(name).GetComponent<GUITexture>().GetScreenRect().center);

    public static BribeviaLoading OpenLoadingScreen()
    {
        // Each Open method starts from an empty scene, so objects of an earlier screen can no
        // longer be found by name or updated.
        UnityLoop.Clear();
        BribeviaLoading screen = new GameObject("loadingCircle").AddComponent<BribeviaLoading>();
        // Fields the script uses are wired here, as plain objects with only a transform.
        screen.timuzlogo = new GameObject("timuzlogo");
        screen.plystore = new GameObject("plystore");
        screen.loadingTxt = new GameObject("loadingTxt").AddComponent<TextMesh>();
        return screen;
    }

    public static Loading OpenLoading()
    {
        UnityLoop.Clear();
        return new GameObject("Loading").AddComponent<Loading>();
    }

    public static Store OpenStore()
    {
        UnityLoop.Clear();
        // These pictures sit at height 0.5 (pixels 360 to 400), above the row of buy buttons.
        foreach (string name in new[] { "Optionsbg", "storebg", "Noads", "minipack", "superpack", "boosterpack", "hugepack",
                                        "megapack", "ultrapack", "Propack", "storeTitle", "storeTitle1" })
            Gui(name, 0, 0.5f);
        // Buy buttons are 0.115 of the width apart, which is 147.2 px on a 1280 screen: pack1
        // starts at 64 px and pack5 at 0.51 x 1280 = 652.8 px, so 80 px wide buttons never
        // overlap.
        for (int pack = 1; pack <= 8; pack++)
            Gui("pack" + pack + "_buy", 0.05f + 0.115f * (pack - 1), 0.3f);
        Gui("BackBtn", 0.02f, 0.88f);
        Gui("facebook", 0.8f, 0.88f);
        Gui("Gplus", 0.9f, 0.88f);
        // The Store script is added last, once every object it looks up exists; its start-up runs
        // only in the next frame.
        return new GameObject("Store").AddComponent<Store>();
    }

    // the try-again screen at the end of a race with these results; the race is over once
    // camfollow.mee.stopthiscamera is set
    public static TryagainGui_page OpenTryagain(int coinsEarned, float distance, int overtakes, int minutes, int seconds)
    {
        UnityLoop.Clear();
        // Both race scripts sit on one object named Player, and each sets its static mee only in
        // Start, so camfollow.mee is unset until a frame has run.
        GameObject race = new GameObject("Player");
        race.AddComponent<camfollow>();
        carControlls car = race.AddComponent<carControlls>();
        // The results are written straight onto the car, as a finished race would have left them.
        car.levelScore = coinsEarned;
        car.LevelDistance = distance;
        car.CloseOverTakes = overtakes;
        // These are static and outlive Clear, so every call sets them again.
        camfollow.displayMinutes = minutes;
        camfollow.displaySeconds = seconds;

        new GameObject("NewPlayareabtns");
        // DistanceText carries both the AudioSource the page is expected to play and the GUIText
        // wired as TotalDistanceText.
        GameObject distanceText = new GameObject("DistanceText");
        distanceText.AddComponent<AudioSource>();
        Gui("facebooks", 0.7f, 0.05f);
        Gui("upragdebtn", 0.55f, 0.05f);
        Gui("AchivGui", 0.85f, 0.05f);
        Gui("LeadrBoardGUI", 0.85f, 0.2f);

        // The page is added after all the objects it finds by name exist, and its fields are wired
        // before any frame runs its Awake and Start.
        TryagainGui_page page = new GameObject("TryagainGui").AddComponent<TryagainGui_page>();
        page.TotalDistanceText = distanceText.AddComponent<GUIText>();
        page.LevelScore = Text("LevelScore");
        page.ScoreeText = Text("ScoreeText");
        page.OvertakesText = Text("OvertakesText");
        page.TimeBonusText = Text("TimeBonusText");
        // As placed, the bottom-row buttons start at 64, 256, 512, 704, 896 and 1088 px and are 80
        // or 100 px wide, so no two share a pixel, and the screen centre (640, 360) lies on no
        // button of this scene.
        page.ContinueGui = Gui("ContinueGui", 0.4f, 0.05f, 100);
        page.BackGui = Gui("BackGui", 0.05f, 0.05f, 100);
        page.moregamesGui = Gui("moregamesGui", 0.2f, 0.05f, 100);
        page.TryTitle = Gui("TryTitle", 0, 0.85f);
        page.TryFooter = Gui("TryFooter", 0, 0);
        page.yourScore = Gui("yourScore", 0.2f, 0.3f);
        page.HomeGui = Gui("HomeGui", 0.05f, 0.85f);
        page.TryGui = Gui("TryGui", 0.15f, 0.85f);
        page.MoreGui = Gui("MoreGui", 0.25f, 0.85f);
        return page;
    }
}
