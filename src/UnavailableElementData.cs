/*
 * Record of one element button's lock time, remaining seconds, availability flags, element type,
 * name and sprite; the constructor sets nothing.
 */
using UnityEngine;

public class UnavailableElementData
{
    public GameObject buttonObj;
    public int lockMinutes;
    public int secondsLeft;
    public bool isAvailable;
    public bool isEnabled;
    public CreateElement.ElemType elementType;
    public string elemName;
    public Sprite elemPic;

    public UnavailableElementData()
    {
    }
}
