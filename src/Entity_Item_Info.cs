/*
 * Describes an item table that XmlSerializer can fill: named sheets, each a list of rows. Every
 * row field, an id, layer, value, type, texture and icon paths and name, is read from an XML
 * attribute.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Item table (Resources/ExcelData/Item_Info): one row per item id, in id order.
/// </summary>
public class Entity_Item_Info : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet> ();

	[System.SerializableAttribute]
	public class Sheet
	{
		[XmlAttribute]
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.SerializableAttribute]
	public class Param
	{
		[XmlAttribute] public int id;
		[XmlAttribute] public int layer;
		[XmlAttribute] public int item_value;
		[XmlAttribute] public int item_type;
		[XmlAttribute] public string texture_path;
		[XmlAttribute] public string icon_path;
		[XmlAttribute] public string item_name;
	}
}
