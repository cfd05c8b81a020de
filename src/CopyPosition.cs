/*
 * Makes this object follow the source Transform's position on the chosen axes, copying once at
 * start and again after each frame's updates.
 */
using UnityEngine;

public class CopyPosition : MonoBehaviour {



    public Transform source;



    public bool copyX = true;
    public bool copyY = true;
    public bool copyZ = true;



    public void Start() {
        Copy();
    }



    public void LateUpdate() {
        Copy();
    }



    public void Copy() {
        var target = transform.position;
        var copy = source.transform.position;

        // Unchecked axes keep this object's own coordinate.
        if (copyX) target.x = copy.x;
        if (copyY) target.y = copy.y;
        if (copyZ) target.z = copy.z;

        transform.position = target;
    }

}
