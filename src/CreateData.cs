/*
 * Keeps the creation elements in inspector lists and, on Awake, indexes each list by element name
 * into a dictionary; the static name getters read the lists through Instance, so they need Awake
 * to have run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every element a slime can be created from, as set in the inspector, and by name.
/// </summary>
public class CreateData : MonoBehaviour
{
	public static CreateData Instance;

	public List<CreateElementProto> protos = new List<CreateElementProto>();
	public List<CreateElementColor> protoColors = new List<CreateElementColor>();
	public List<CreateElementDeco> decos = new List<CreateElementDeco>();
	public List<CreateElementColor> decoColors = new List<CreateElementColor>();
	public List<CreateElementCanister> canisters = new List<CreateElementCanister>();

	[NonSerialized]
	public Dictionary<string, CreateElementProto> allProtos;
	[NonSerialized]
	public Dictionary<string, CreateElementColor> allProtoColors;
	[NonSerialized]
	public Dictionary<string, CreateElementDeco> allDecos;
	[NonSerialized]
	public Dictionary<string, CreateElementColor> allDecoColors;

	void Awake()
	{
		Instance = this;
		allProtos = ByName(protos);
		allProtoColors = ByName(protoColors);
		allDecos = ByName(decos);
		allDecoColors = ByName(decoColors);
	}

	static Dictionary<string, T> ByName<T>(List<T> elements) where T : CreateElement
	{
		Dictionary<string, T> byName = new Dictionary<string, T>();
		foreach (T element in elements)
		{
			// A later element with the same name replaces an earlier one, so the dictionary can
			// hold fewer entries than the list.
			byName[element.name] = element;
		}
		return byName;
	}

	static string[] Names<T>(List<T> elements) where T : CreateElement
	{
		return elements.ConvertAll(element => element.name).ToArray();
	}

	/// <summary>
	/// Static, parameterless and returning string[], the shape StringInListAttribute invokes by
	/// method name.
	/// </summary>
	public static string[] GetProtoNames()
	{
		return Names(Instance.protos);
	}

	public static string[] GetProtoColorNames()
	{
		return Names(Instance.protoColors);
	}

	public static string[] GetDecoNames()
	{
		return Names(Instance.decos);
	}

	public static string[] GetDecoColorNames()
	{
		return Names(Instance.decoColors);
	}

	public static string[] GetCanisterIDs()
	{
		// Canisters are listed by id, not name, and get no dictionary; lookups search the list.
		return Instance.canisters.ConvertAll(canister => canister.id).ToArray();
	}
}
