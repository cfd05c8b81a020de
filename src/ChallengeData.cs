/*
 * Describes one quest level as pick-lists with their correct answers for a proto, its color, two
 * decos and their colors, plus a canister, and a reward kind used elsewhere. The string fields are
 * edited in the Unity Inspector, where StringInList offers names from CreateData's lookup methods.
 * Verify checks those names against the catalogs on CreateData.Instance, logs each problem and
 * returns how many it counted, so CreateData.Instance must be populated before Verify runs. An
 * empty option list switches its category off, so that category's answer is not checked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable lets the Inspector and JsonUtility read and write the public fields, which is how
/// QuestData loads the level list.
/// </summary>
[System.Serializable]
public class ChallengeData
{
    /// <summary>
    /// Proto and Deco make QuestData record this level as the one that unlocks its proto or deco
    /// answer; None grants nothing.
    /// </summary>
    public enum RewardType { None, Proto, Deco }
    public RewardType rewardType;

    public bool isTutorial = false;
    public string levelName = string.Empty;
    /// <summary>
    /// Level identifier; QuestData.VerifyUUIDs replaces it when it is empty or repeated.
    /// </summary>
    public string uuid = string.Empty;

    // Use in conjunction, as a hack for Unity Inspector.
    [Header("Proto")]
    [StringInList(typeof(CreateData), "GetProtoNames")]
    public List<string> protoOptions = new List<string>();
    [StringInList(typeof(CreateData), "GetProtoNames")]
    public string protoAnswer = string.Empty;
    [Header("Proto Color")]
    [StringInList(typeof(CreateData), "GetProtoColorNames")]
    public List<string> protoColorOptions = new List<string>();
    [StringInList(typeof(CreateData), "GetProtoColorNames")]
    public string protoColorAnswer = string.Empty;

    [Header("Deco")]
    [StringInList(typeof(CreateData), "GetDecoNames")]
    public List<string> decoOptions = new List<string>();
    [StringInList(typeof(CreateData), "GetDecoNames")]
    public string decoAnswer = string.Empty;
    [Header("Deco Color")]
    [StringInList(typeof(CreateData), "GetDecoColorNames")]
    public List<string> decoColorOptions = new List<string>();
    [StringInList(typeof(CreateData), "GetDecoColorNames")]
    public string decoColorAnswer = string.Empty;

    [Header("Deco 2")]
    [StringInList(typeof(CreateData), "GetDecoNames")]
    public List<string> decoOptions2 = new List<string>();
    [StringInList(typeof(CreateData), "GetDecoNames")]
    public string decoAnswer2 = string.Empty;
    [Header("Deco Color 2")]
    [StringInList(typeof(CreateData), "GetDecoColorNames")]
    public List<string> decoColorOptions2 = new List<string>();
    [StringInList(typeof(CreateData), "GetDecoColorNames")]
    public string decoColorAnswer2 = string.Empty;

    [Header("Canister")]
    [StringInList(typeof(CreateData), "GetCanisterIDs")]
    public string canisterID = string.Empty;

    /// <summary>
    /// Each Has* flag is true when its list has at least one entry, and Verify checks a category's
    /// answer only when its flag is set.
    /// </summary>
    public bool HasProtoOptions { get { return protoOptions.Count > 0; } }
    public bool HasProtoColorOptions { get { return protoColorOptions.Count > 0; } }
    public bool HasDecoOptions { get { return decoOptions.Count > 0; } }
    public bool HasDecoColorOptions { get { return decoColorOptions.Count > 0; } }
    public bool HasDecoOptions2 { get { return decoOptions2.Count > 0; } }
    public bool HasDecoColorOptions2 { get { return decoColorOptions2.Count > 0; } }

    /// <summary>
    /// Returns the number of counted problems, so zero means the level passed; every message names
    /// levelName so the failing level can be found.
    /// </summary>
    public int Verify()
    {
        int errors = 0;
        // Proto options are looped over even when the list is empty, which simply does nothing,
        // while the other categories sit inside their Has* guard.
        foreach(string option in protoOptions)
        {
            if (!CreateData.Instance.allProtos.ContainsKey(option))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : {1} is invalid proto", levelName, option));
                errors++;
            }
        }
        // An answer left at its default empty string fails here whenever options exist; for
        // example options [A, B] with an empty answer logs one error.
        if (HasProtoOptions && !protoOptions.Contains(protoAnswer))
        {
            Debug.LogError(string.Format("Error in Level <{0}> : answer proto {1} is not in options", levelName, protoAnswer));
            errors++;
        }
        if (HasProtoColorOptions)
        {
            foreach (string option in protoColorOptions)
            {
                if (!CreateData.Instance.allProtoColors.ContainsKey(option))
                {
                    Debug.LogError(string.Format("Error in Level <{0}> : {1} is invalid proto color", levelName, option));
                    errors++;
                }
            }
            if (!protoColorOptions.Contains(protoColorAnswer))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : answer proto color {1} is not in options", levelName, protoColorAnswer));
                errors++;
            }
        }
        if (HasDecoOptions)
        {
            foreach (string option in decoOptions)
            {
                if (!CreateData.Instance.allDecos.ContainsKey(option))
                {
                    Debug.LogError(string.Format("Error in Level <{0}> : {1} is invalid deco", levelName, option));
                    errors++;
                }
            }
            // Only when the answer is among the options is it checked for childSingleColor
            // combined with deco color options; ContainsKey guards the lookup because an option
            // that failed the catalog check can still be the answer.
            if (!decoOptions.Contains(decoAnswer))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : answer deco {1} is not in options", levelName, decoAnswer));
                errors++;
            }
            else if (CreateData.Instance.allDecos.ContainsKey(decoAnswer) && CreateData.Instance.allDecos[decoAnswer].childSingleColor && HasDecoColorOptions)
            {
                Debug.LogError(string.Format("Error in Level <{0}> : Deco {1} cannot have deco colors (marked as single color).", levelName, decoAnswer));
            }
        }
        if (HasDecoColorOptions)
        {
            foreach (string option in decoColorOptions)
            {
                if (!CreateData.Instance.allDecoColors.ContainsKey(option))
                {
                    Debug.LogError(string.Format("Error in Level <{0}> : {1} is invalid deco color", levelName, option));
                    errors++;
                }
            }
            if (!decoColorOptions.Contains(decoColorAnswer))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : answer deco color {1} is not in options", levelName, decoColorAnswer));
                errors++;
            }
        }
        if (HasDecoOptions2)
        {
            foreach (string option in decoOptions2)
            {
                if (!CreateData.Instance.allDecos.ContainsKey(option))
                {
                    Debug.LogError(string.Format("Error in Level <{0}> : {1} is invalid deco (Deco2)", levelName, option));
                    errors++;
                }
            }
            if (!decoOptions2.Contains(decoAnswer2))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : answer deco (Deco2) {1} is not in options", levelName, decoAnswer2));
                errors++;
            }
            else
            {
                if (CreateData.Instance.allDecos.ContainsKey(decoAnswer2) && CreateData.Instance.allDecos[decoAnswer2].childSingleColor && HasDecoColorOptions2)
                {
                    Debug.LogError(string.Format("Error in Level <{0}> : Deco2 {1} cannot have deco colors (marked as single color).",levelName, decoAnswer2));
                }
            }
            // Deco2's answer must not appear among Deco1's options, e.g. decoOptions [hat, bow]
            // with decoAnswer2 bow is an error; if decoOptions is empty, Contains is false and
            // this passes.
            if (decoOptions.Contains(decoAnswer2))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : answer for Deco2 {1} cannot be in the options of Deco1", levelName, decoAnswer2));
                errors++;
            }
        }
        // Deco color 2 is validated whether or not Deco2 has options.
        if (HasDecoColorOptions2)
        {
            foreach (string option in decoColorOptions2)
            {
                if (!CreateData.Instance.allDecoColors.ContainsKey(option))
                {
                    Debug.LogError(string.Format("Error in Level <{0}> : {1} is invalid deco color (Deco2)", levelName, option));
                    errors++;
                }
            }
            if (!decoColorOptions2.Contains(decoColorAnswer2))
            {
                Debug.LogError(string.Format("Error in Level <{0}> : answer deco color (Deco2) {1} is not in options", levelName, decoColorAnswer2));
                errors++;
            }
        }

        return errors;
    }
}
