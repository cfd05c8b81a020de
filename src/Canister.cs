/*
 * Wraps one canister model: CreateCanister finds the CreateData entry with the id, clones its
 * prefab under parent and records the id, while label, texture and Play write to the clone's Text,
 * Renderer material and Animator.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A canister model, made from the prefab of CreateData's canister with its id.
/// </summary>
public class Canister : MonoBehaviour
{
	public enum AnimType
	{
		Idle,
		Shake,
		Open
	}

	protected string canisterID;

	public string CanisterID { get { return canisterID; } }

	public string label
	{
		set { GetComponent<Text>().text = value; }
	}

	public Texture texture
	{
		set { GetComponent<Renderer>().material.mainTexture = value; }
	}

	public static Canister CreateCanister(string id, Transform parent)
	{
		CreateElementCanister data = CreateData.Instance.canisters.Find(c => c.id == id);
		Canister canister = Instantiate(data.prefab, parent).GetComponent<Canister>();
		canister.canisterID = id;
		return canister;
	}

	public void Play(string trigger)
	{
		GetComponent<Animator>().SetTrigger(trigger);
	}

	public void Play(AnimType animation)
	{
		// Trigger names are the enum names, e.g. Shake fires "Shake".
		Play(animation.ToString());
	}
}
