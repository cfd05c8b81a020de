/*
 * Element data tagged as child type at construction, with flags for its children's color and
 * sound.
 */
using UnityEngine;

[System.Serializable]
public class CreateElementDeco : CreateElement {

    // Deco
    [Header("Deco")]
    public bool childAutoColor;
    public bool childOverrideSound;
    public bool childSingleColor;

    public CreateElementDeco() {
        type = ElemType.child;
    }
}
