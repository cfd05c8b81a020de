/*
 * Forces the listed GameObjects to initialize by briefly activating them and any inactive
 * ancestors. This runs in Awake and again in Start, around the canvas lookup calls, and the timer
 * durations are logged.
 */
using System.Collections.Generic;
using UnityEngine;
using GDS;

public class MustInit : MonoBehaviour
{
    public List<GameObject> mustAwake;

    public static UnityTimer timer;

    public void Awake()
    {
        timer = UnityTimer.Start();

        GameUtils.FindInCanvasInit();
        Debug.Log("........ Before awake duration: " + timer.Duration);

        InitAll();
    }

    public void Start()
    {
        GameUtils.FindInCanvasFinalize();
        Debug.Log("........ Between Awake and Start duration: " + timer.Duration);

        InitAll();
    }

    protected void InitAll()
    {
        foreach (GameObject gameObject in mustAwake)
        {
            InitRecUp(gameObject);
        }
    }

    protected void InitRecUp(GameObject go)
    {
        bool wasActive = go.activeSelf;
        // This check is false when the object itself or any ancestor is inactive. The recursion
        // walks up until an active parent or the root is reached, then restores each object's own
        // flag.
        if (!go.activeInHierarchy)
        {
            go.SetActive(true);
            if (go.transform != go.transform.root)
            {
                InitRecUp(go.transform.parent.gameObject);
            }
            go.SetActive(wasActive);
        }
    }
}
