/*
 * Reduces a width and height to a small whole-number aspect ratio, returned as (width part, height
 * part). All four overloads run the same search, taking either two ints or a Vector2, and the
 * debug variants also log the result.
 */
using UnityEngine;
using System;

public class AspectRatio : MonoBehaviour{
    public static Vector2 GetAspectRatio(int x, int y)
    {
        float value = (float)x / y;            
        int highestCommon = 0;
        // Finds the smallest multiplier n for which value*n, rounded to two decimals, equals the
        // nearest integer; for 1920x1080 the value is 1.7778, n from 1 to 8 gives 1.78, 3.56, ...
        // 14.22, and n=9 gives 16.00, so the result is (16, 9).
        while (true) { highestCommon++; if (Math.Round(value * highestCommon, 2) == Mathf.RoundToInt(value * highestCommon)) break; }
        return new Vector2((float)Math.Round(value * highestCommon, 2), highestCommon);
    }     
    public static Vector2 GetAspectRatio(Vector2 xy)
    {
        float value = xy.x / xy.y;
        int highestCommon = 0;
        while (true) { highestCommon++; if (Math.Round(value * highestCommon, 2) == Mathf.RoundToInt(value * highestCommon)) break; }
        return new Vector2((float)Math.Round(value * highestCommon, 2), highestCommon);
    }

    public static Vector2 GetAspectRatio(int x, int y, bool debug)
    {
        float value = (float)x / y;
        int highestCommon = 0;
        while (true) { highestCommon++; if (Math.Round(value * highestCommon, 2) == Mathf.RoundToInt(value * highestCommon)) break; }
        // The log prints the unrounded product, while the returned x is rounded to two decimals.
        if (debug) Debug.Log("Aspect ratio is " + value * highestCommon + ":" + highestCommon + " (Resolution: " + x + "x" + y + ")");            
        return new Vector2((float)Math.Round(value * highestCommon, 2), highestCommon);
    }     
    public static Vector2 GetAspectRatio(Vector2 xy, bool debug)
    {
        float value = xy.x / xy.y;
        int highestCommon = 0;
        while (true) { highestCommon++; if (Math.Round(value * highestCommon, 2) == Mathf.RoundToInt(value * highestCommon)) break; }
        if (debug) Debug.Log("Aspect ratio is " + value * highestCommon + ":" + highestCommon + " (Resolution: " + xy.x + "x" + xy.y + ")");            
        return new Vector2((float)Math.Round(value * highestCommon, 2), highestCommon);
    }
}
