/*
 * Converts coordinates from an 800x480 layout into current screen pixels; for example, x 400 is
 * half the screen width. percX and percY give the same values as getX and getY. isBackKeyPressed
 * needs an instance and is true only on the frame Escape goes down.
 */
using UnityEngine;

public class Utils
{
    public static float getX(float valX)
    {
        float percX = valX / 800 * 100;
        return (percX / 100) * Screen.width;
    }

    public static float getY(float valY)
    {
        float percY = valY / 480 * 100;
        return (percY / 100) * Screen.height;
    }

    public bool isBackKeyPressed()
    {
        return Input.GetKeyDown(KeyCode.Escape);
    }

    public static float percX(float valX)
    {
        float percX = valX / 800 * 100;
        return (percX / 100) * Screen.width;
    }

    public static float percY(float valY)
    {
        float percY = valY / 480 * 100;
        return (percY / 100) * Screen.height;
    }

}
