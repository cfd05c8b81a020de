using UnityEngine;

/// <summary>
/// A slime as a list entry shows it.
/// </summary>
public class SlimeUIElement : MonoBehaviour
{
	public Texture texture;
	public string label = string.Empty;
	public string canisterID = string.Empty;
}
