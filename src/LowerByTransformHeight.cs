/*
 * Keeps a RectTransform clear of the info panel and the safe area, depending on the economics
 * mode. Start captures the original offsets and marks the component ready. Fix, called from Start,
 * OnEnable or other code, resets to those offsets and then shifts top-anchored edges down, so
 * repeated calls never accumulate.
 */
using UnityEngine;
using UnityEngine.UI;

public class LowerByTransformHeight : MonoBehaviour
{
    public bool DontChangeIfInfo = false; 
    public bool StickToTopIfNoInfo = false;
    public Economics.Mode infoVisibleMode; 
    
    private bool DEBUG = false;

    private Vector2 origOffsetMin;
    private Vector2 origOffsetMax;

    /// <summary>
    /// OnEnable runs before Start, so this flag keeps Fix from applying zero offsets before the
    /// real ones are captured.
    /// </summary>
    bool ready = false;

    // Start is called before the first frame update
    void Start()
    {
        RectTransform rt = GetComponent<RectTransform>();

        origOffsetMin = rt.offsetMin;
        origOffsetMax = rt.offsetMax;
        ready = true;
        Fix();
    }

    public void OnEnable()
    {
        Fix();
    }

    public void Fix()
    {
        if (!ready) {
            return;
        }
        RectTransform rt = GetComponent<RectTransform>();
        rt.offsetMin = origOffsetMin;
        rt.offsetMax = origOffsetMax;
        // Relies on the enum's ordering: every mode at or past infoVisibleMode counts as showing
        // the info panel.
        if (Economics.EconomicsMode >= infoVisibleMode)
        {
            if (DontChangeIfInfo) { return; }
            LowerByInfo(rt, IsAnchorTop(rt.anchorMax), IsAnchorTop(rt.anchorMin));
            LowerBySafeArea(rt, IsAnchorTop(rt.anchorMax), IsAnchorTop(rt.anchorMin));
        } else
        {
            if (DEBUG) Debug.Log("******** anchorMax: " + rt.anchorMax.y + ", anchorMin: " + rt.anchorMin.y);
            // With StickToTopIfNoInfo set, the top edge is never lowered for the safe area.
            LowerBySafeArea(rt, !StickToTopIfNoInfo && IsAnchorTop(rt.anchorMax), IsAnchorTop(rt.anchorMin));
        }
    }

    private bool IsAnchorTop(Vector2 anchor)
    {
        // A y anchor near 1 means the edge follows the parent's top.
        return  anchor.y > 0.99f;
    }

    private void LowerByInfo(RectTransform rt, bool lowerTop, bool lowerBottom)
    {
        float heightDelta = InfoPanel.height;

        if (DEBUG) Debug.Log("******** heightDelta: " + heightDelta);

        if (lowerBottom)
            rt.offsetMin -= new Vector2(0, heightDelta);
        if (lowerTop)
            rt.offsetMax -= new Vector2(0, heightDelta);
    }

    private void LowerBySafeArea(RectTransform rt, bool lowerTop, bool lowerBottom)
    {
        if (DEBUG) Debug.Log(rt.name + "  " + "******** lowerTop: " + lowerTop + ", lowerBottom: " + lowerBottom);
        ResizeBySafeAreaTop.ResizeBySafeArea(rt, lowerTop, lowerBottom);
    }
}
