/*
 * Keeps at most one Canister as a child, built by Set for a canister ID and rebuilt when the ID
 * changes. Awake destroys any Canister child other than the held one. The forwarding methods and
 * the label setter do nothing while no canister exists.
 */
using System;
using SimpleJSON;
using UnityEngine;

public class CanisterHolder : MonoBehaviour {
	protected Canister canister;

	/// <summary>
	/// Reports the default ID while no canister has been made.
	/// </summary>
	public string CanisterID { get { if (canister != null) { return canister.CanisterID; } return CreateElementCanister.DEFAULT_CANISTER; } }

	public string label
	{
		set {
			if (canister != null) {
				canister.label = value;
			}
		}
	}

	public void Awake()
	{
		foreach(var c in GetComponentsInChildren<Canister>())
		{
			if (c != canister)
			{
				Destroy(c.gameObject);
			}
		}
	}

	public void SetTrigger(string trigger)
    {
		if (canister != null) {
			canister.Play(trigger);
		}
	}

	public void Play(Canister.AnimType animation)
    {
		if (canister != null) {
			canister.Play(animation);
		}
    }

	public Canister Set(SlimeUIElement slimeUIElement)
	{
		return Set(slimeUIElement.texture, slimeUIElement.label, slimeUIElement.canisterID);
	}

	public Canister Set(Slimer slimer)
	{
		return Set(slimer.GetSlimeIconTexture(), slimer.displayLabel, slimer.canisterID);
	}
	
	public Canister Set(Texture texture, string label, string canisterID)
	{
		// A null or empty ID falls back to the default canister.
		if (String.IsNullOrEmpty(canisterID))
		{
			canisterID = CreateElementCanister.DEFAULT_CANISTER;
		}
		if (canister == null)
		{
			canister = Canister.CreateCanister(canisterID, transform);
		}
		else if (canister.CanisterID != canisterID)
		{
			Destroy(canister.gameObject);
			canister = Canister.CreateCanister(canisterID, transform);
		}
		canister.texture = texture;
		canister.label = label;
		return canister;
	}
}
