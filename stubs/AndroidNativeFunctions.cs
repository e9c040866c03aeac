// Stands in for the phone's native share sheet: ShareImage prints what would be shared.
using System;
using UnityEngine;

public static class AndroidNativeFunctions {
    public static void ShareImage(string text, string subject, string chooserTitle, Texture2D texture) {
        Console.WriteLine("Share \"" + chooserTitle + "\": " + subject + " | " + text
            + " | image " + (texture != null ? texture.name : "none"));
    }
}
