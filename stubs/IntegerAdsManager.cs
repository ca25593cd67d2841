// Stand-in for the game's ad and share service: it shows no ad and shares nothing, it only
// notes and logs what it was asked.
using System.Collections.Generic;
using UnityEngine;

public enum GameState
{
    LEVEL_FAIL
}

public class IntegerAdsManager
{
    public static readonly IntegerAdsManager Instance = new IntegerAdsManager();
    public readonly List<string> asked = new List<string>();

    public void ShowPopupAd(GameState state) => Ask("ShowPopupAd " + state);
    public void ShowAd(GameState state) => Ask("ShowAd " + state);
    public void Share() => Ask("Share");

    void Ask(string what)
    {
        asked.Add(what);
        Debug.Log("IntegerAdsManager: " + what);
    }
}
