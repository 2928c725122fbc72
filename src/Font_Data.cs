using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Text table (Resources/ExcelData/Font_Data): screen titles and labels, read by row.
/// </summary>
public class Font_Data : ScriptableObject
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
		[XmlAttribute] public string text;
	}
}
