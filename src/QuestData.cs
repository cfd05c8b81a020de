/*
 * Holds the quest level list as a scene component reachable through a static Instance, and can
 * replace that list from a bundled JSON resource. Awake publishes the instance; Start then
 * verifies every level and tells CreateData which protos or decos each level unlocks, by position
 * in the list. VerifyUUIDs gives every level a distinct identifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shape of the JSON file: a format version string plus the level list, matched by field name.
/// </summary>
class QuestDataContainer
{
    public string version;
    public List<ChallengeData> challenges;

    public QuestDataContainer(string version, List<ChallengeData> challenges)
    {
        this.version = version;
        this.challenges = challenges;
    }
}

public class QuestData : MonoBehaviour
{
    public const string FORMAT_VERSION = "1.0.0";
    public const string READ_FILE_NAME = "Data/qd";
    public const string WRITE_FILE_NAME = "Assets/Resources/Data/qd.txt";
    protected static QuestData instance;

    public List<ChallengeData> levels = new List<ChallengeData>();

    public static QuestData Instance { get { return instance; } }

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Verification runs first so problems such as an unknown answer are logged before rewards are
    /// written.
    /// </summary>
    public void Start()
    {
        VerifyLevels();
        UpdateCreateRewards();
    }

    /// <summary>
    /// If certain levels unlock rewards (specific protos or decos) set those on CreateData.
    /// </summary>
    public void UpdateCreateRewards()
    {
        // i, the zero-based index into levels, is stored as the unlocking level; reward None skips
        // the level.
        for (int i = 0; i < levels.Count; i++)
        {
            ChallengeData data = levels[i];
            switch (data.rewardType)
            {
                case ChallengeData.RewardType.Proto:
                    CreateData.Instance.allProtos[data.protoAnswer].questLevelUnlocking = i;
                    break;
                case ChallengeData.RewardType.Deco:
                    CreateData.Instance.allDecos[data.decoAnswer].questLevelUnlocking = i;
                    break;
                default:
                    continue;
            }
        }
    }

    /// <summary>
    /// Ensure data is valid.
    /// </summary>
    public void VerifyLevels()
    {
        int errors = 0;
        foreach(ChallengeData cd in levels)
        {
            errors += cd.Verify();
        }
        Debug.Log(String.Format("Levels verification ended with {0} errors.", errors));
    }

    /// <summary>
    /// Ensure every level has a unique uuid.
    /// </summary>
    public void VerifyUUIDs()
    {
        // The first level with a given uuid keeps it; later repeats and empty ones get a fresh
        // GUID, so uuids a, a, empty keep the first a and replace the other two.
        List<string> usedUuids = new List<string>();
        foreach(ChallengeData cd in levels)
        {
            if (String.IsNullOrEmpty(cd.uuid) || usedUuids.Contains(cd.uuid))
            {
                cd.uuid = GameUtils.Base64UriSafeEncode(Guid.NewGuid().ToByteArray());
            }
            usedUuids.Add(cd.uuid);
        }
    }

    public void LoadLocal()
    {
        TextAsset textAsset = Resources.Load(READ_FILE_NAME) as TextAsset;
        Debug.Log("Loading quest data from " + WRITE_FILE_NAME + "...");
        LoadData(textAsset.text);
    }

    protected void LoadData(string jsontxt)
    {
        try
        {
            QuestDataContainer container = JsonUtility.FromJson<QuestDataContainer>(jsontxt);
            // A malformed version string throws here and the catch logs it, leaving levels
            // unchanged.
            System.Version version = new System.Version(container.version);
            if (version != new System.Version(QuestData.FORMAT_VERSION))
            {
            }
            levels = container.challenges;
            GameUtils.SetCurrentSceneDirty();           
        }
        catch(Exception e)
        {
            Debug.LogError("Cannot Read Quest Levels Data. Error: " + e.Message);
        }
    }
}
