// Plays Unity's part for the game's screens: builds each scene, runs frames, clicks buttons,
// and prints what each screen shows and which level it asks for.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        System.Console.WriteLine("== Loading screen ==");
        BribeviaLoading screen = Scenes.OpenLoadingScreen();
        // This first frame is needed before anything is read, since UnityLoop runs a new script's
        // Awake and Start only inside Frame.
        UnityLoop.Frame();
        // The first frame already moved the clock one 0.25 s step, so seven prints half a second
        // apart fall at 0.25, 0.75 and so on up to 3.25 s.
        for (int step = 0; step <= 6; step++)
        {
            System.Console.WriteLine($"{UnityLoop.time:0.00} s: \"{screen.loadingTxt.text}\", spinner at {screen.transform.eulerAngles.z} degrees");
            UnityLoop.Run(0.5f);
        }

        System.Console.WriteLine("\n== Store (Mini pack owned, 1000 coins) ==");
        // Owned packs are set before the store's first frame, which is when owned packs get their
        // buy buttons hidden.
        PlayerPrefs.SetString(gameEnum.miniPack, "true");
        PlayerPrefs.SetInt(gameEnum.TotalCoins, 1000);
        Scenes.OpenStore();
        UnityLoop.Frame();
        for (int pack = 1; pack <= 8; pack++)
            System.Console.WriteLine($"pack{pack}_buy shown: {GameObject.Find("pack" + pack + "_buy").activeSelf}");
        System.Console.WriteLine("click pack5_buy (Super pack)");
        // The billing stub answers every purchase as failed, so the Super pack stays unowned.
        Scenes.Click("pack5_buy");
        System.Console.WriteLine($"coins: {MenuPage.TotalCoins}, saved: {PlayerPrefs.GetInt(gameEnum.TotalCoins)}, Super pack owned: \"{PlayerPrefs.GetString(gameEnum.superPack)}\"");
        System.Console.WriteLine("click BackBtn");
        // Back is expected to ask for the menu level and set Store.fromStore.
        Scenes.Click("BackBtn");
        System.Console.WriteLine($"level asked for: {Application.loadedLevelName}, Store.fromStore: {Store.fromStore}");

        System.Console.WriteLine("\n== Try again (12 km, 3 close overtakes, 1:30, 250 coins earned) ==");
        // 250 becomes the car's levelScore; distance, overtakes and the 1:30 time go into the race
        // objects the page reads.
        TryagainGui_page page = Scenes.OpenTryagain(250, 12, 3, 1, 30);
        UnityLoop.Frame();
        // camfollow.mee exists only because Start ran in the frame above; ending the race is what
        // lets the page add up its results and hide the play controls.
        camfollow.mee.stopthiscamera = true;
        // 1.5 s is six frames of 0.25 s, more than the two frames the results need after the race
        // ends.
        UnityLoop.Run(1.5f);
        System.Console.WriteLine($"play controls shown: {GameObject.Find("NewPlayareabtns").activeSelf}");
        foreach (GUIText text in new[] { page.ScoreeText, page.TotalDistanceText, page.OvertakesText, page.TimeBonusText, page.LevelScore })
            System.Console.WriteLine($"{text.gameObject.name}: {text.text}");
        System.Console.WriteLine($"saved TotalCoins: {PlayerPrefs.GetInt(gameEnum.TotalCoins)}");
        System.Console.WriteLine("click ContinueGui");
        // Continue goes through the loading level, leaving the race level's name in
        // Loading.levelName.
        Scenes.Click("ContinueGui");
        System.Console.WriteLine($"level asked for: {Application.loadedLevelName}, Loading.levelName: {Loading.levelName}");
        // A fresh loading scene's first frame runs Loading.Start, which asks for the level stored
        // above.
        Scenes.OpenLoading();
        UnityLoop.Frame();
        System.Console.WriteLine($"the loading scene asks for: {Application.loadedLevelName}");
    }
}
