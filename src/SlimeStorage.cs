/// <summary>
/// Where saved slimes find their resources, and the save format they are written in.
/// </summary>
public static class SlimeStorage
{
	public static readonly byte[] currentVersion = { 1, 0 };
	public const string MATERIAL_PATH = "Materials/";
}
