/*
 * Element data for a color, tagged color at construction, with a separate button color.
 */
using UnityEngine;

[System.Serializable]
public class CreateElementColor : CreateElement {

    // Color
    [Header("Proto Color")]
    public Color color;
    public Color buttonColor;

    public CreateElementColor() {
        type = ElemType.color;
    }
}
