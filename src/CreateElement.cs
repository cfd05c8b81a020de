using System;
using UnityEngine;

/// <summary>
/// One element a slime is created from. Album cards redraw when the dirty code changes.
/// </summary>
[Serializable]
public class CreateElement
{
	public enum ElemType
	{
		proto,
		child,
		color,
		canister
	}

	protected ElemType type;

	public string name = string.Empty;
	public string buttonLabel = string.Empty;
	public Sprite buttonImage;
	public int cost;
	/// <summary>
	/// The quest level whose reward unlocks this element; -1 when no level does.
	/// </summary>
	public int questLevelUnlocking = -1;

	[NonSerialized]
	public CardRowData albumRow;

	protected bool isLockedInAlbum;
	protected bool isNew;
	protected int dirtyCode;

	public ElemType Type { get { return type; } }

	public bool IsLockedInAlbum
	{
		get { return isLockedInAlbum; }
		set { SetFlag(ref isLockedInAlbum, value); }
	}

	public bool IsNew
	{
		get { return isNew; }
		set { SetFlag(ref isNew, value); }
	}

	void SetFlag(ref bool flag, bool value)
	{
		if (flag != value)
		{
			flag = value;
			dirtyCode++;
		}
	}

	public int GetDirtyCode()
	{
		return dirtyCode;
	}

	public bool IsDirty(int code)
	{
		return code != dirtyCode;
	}
}
