/*
 * Rescales a named GUITexture's pixel inset from the 800 x 480 layout to the current screen: at
 * 1280 x 720 an 80 x 40 inset becomes 128 x 60, and its offset scales alike, so each further call
 * scales again.
 */
using UnityEngine;

public class GUIUtils
{
    // the screen size the GUI layout was made for
    const float layoutWidth = 800f;
    const float layoutHeight = 480f;

    public static GUITexture FindAndFit(string name)
    {
        GUITexture gui = GameObject.Find(name).GetComponent<GUITexture>();
        float scaleX = Screen.width / layoutWidth;
        float scaleY = Screen.height / layoutHeight;
        Rect inset = gui.pixelInset;
        gui.pixelInset = new Rect(inset.x * scaleX, inset.y * scaleY, inset.width * scaleX, inset.height * scaleY);
        return gui;
    }
}
