/*
 * Holds the slime being created as shared state reached through Instance: a later proto or color
 * pick replaces the earlier one, while each deco pick adds one more entry to decos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The slime being created from the elements chosen on the create cards.
/// </summary>
public class SlimeCreator : MonoBehaviour
{
	public static SlimeCreator Instance;

	[NonSerialized]
	public CreateElementProto proto;
	[NonSerialized]
	public List<CreateElementDeco> decos = new List<CreateElementDeco>();
	[NonSerialized]
	public CreateElementColor color;

	void Awake()
	{
		Instance = this;
	}

	public void OnCreateProto(CreateElement element)
	{
		// The cast throws InvalidCastException if element is not a CreateElementProto.
		proto = (CreateElementProto)element;
	}

	public void OnCreateChildren(CreateElement element)
	{
		decos.Add((CreateElementDeco)element);
	}

	public void OnCreateColor(CreateElement element)
	{
		color = (CreateElementColor)element;
	}
}
