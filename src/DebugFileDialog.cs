/*
 * Lists dialog kinds by media; OpenDialog returns an empty string for every kind.
 */
using UnityEngine;

public class DebugFileDialog {

    public enum OpenDialogType {
        Image,
        ImageVideo,
        Video,
        Song
    }

    public static string OpenDialog(OpenDialogType type) {

        return string.Empty;
    }
}
