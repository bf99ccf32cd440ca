/*
 * Scales a rectangle given as fractions of the screen into pixels, using Unity's current screen
 * size.
 */
using UnityEngine;

public static class ScreenHelper {
    public static Rect screenRect(float tx, float ty, float tw, float th) {
        // On a 1920-pixel-wide screen, for example, tx 0.25 gives x 480.
        float x = tx * Screen.width;
        float y = ty * Screen.height;
        float w = tw * Screen.width;
        float h = th * Screen.height;
        return new Rect(x, y, w, h);
    }
}
