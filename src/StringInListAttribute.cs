using System;
using UnityEngine;

/// <summary>
/// Offers a string field the names that a static method gives, in place of free text.
/// </summary>
public class StringInListAttribute : PropertyAttribute
{
	public string[] List { get; private set; }

	public StringInListAttribute(Type type, string methodName)
	{
		List = (string[])type.GetMethod(methodName).Invoke(null, null);
	}
}
