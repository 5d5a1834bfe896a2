// Stand-in for the Datablocks asset: the base class of the game's data assets and the attribute naming their category.
using System;
using UnityEngine;

public class Datablock : ScriptableObject { }

[AttributeUsage(AttributeTargets.Class)]
public class DatablockCategoryAttribute : Attribute
{
	public DatablockCategoryAttribute(string category) { }
}
