/// <summary>
/// A saved deco, as DecoElement is rebuilt from it.
/// </summary>
[System.Serializable]
public class DecoElementData
{
	public string childObject = string.Empty;
	public MaterialData[] childMaterials;
	public string decoName = string.Empty;
	public int childCount;
	public bool allowChild3dRotation;
	public bool allowChildStretch;
	public float childScale;
	public float childHeight;
}
