using System;
using System.Globalization;
using QuabeRex.GoogleAPI;
using UnityEngine;

/// <summary>
/// Base of the game's configs. Each config lives on an object of the scene; its values are the
/// ones the scene holds, and UpdateConfig re-reads them from the design spreadsheet.
/// </summary>
public class Config : MonoBehaviour
{
	/// <summary>
	/// The config of that type in the scene.
	/// </summary>
	public static T Get<T>() where T : Config
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>
	/// Reads a "min,max" cell, e.g. "2,5".
	/// </summary>
	public static Section ParseSection(MTWorksheet sheet, string cell)
	{
		var parts = sheet.GetValue(cell).Split(',');
		var section = new Section();
		section.min = ParseFloat(parts[0]);
		section.max = ParseFloat(parts[1]);
		return section;
	}

	/// <summary>
	/// Reads a comma-separated list, e.g. "1,5,10", converting each item to T.
	/// </summary>
	public static T[] ParseArray<T>(MTWorksheet sheet, string cell)
	{
		var parts = sheet.GetValue(cell).Split(',');
		var result = new T[parts.Length];
		for (int i = 0; i < parts.Length; ++i)
		{
			result[i] = (T)Convert.ChangeType(parts[i].Trim(), typeof(T), CultureInfo.InvariantCulture);
		}
		return result;
	}

	/// <summary>
	/// Reads a "name:value" cell, e.g. "baseHarmAppendRate:0.1".
	/// </summary>
	public static PropValue ParsePropValue(MTWorksheet sheet, int row, int col)
	{
		var parts = sheet.GetValue(row, col).Split(':');
		var prop = new PropValue();
		prop.name = parts[0].Trim();
		prop.value = ParseFloat(parts[1]);
		return prop;
	}

	/// <summary>
	/// Re-reads this config from the spreadsheet. The base config has nothing to read.
	/// </summary>
	public virtual void UpdateConfig(MTSpreadsheet doc)
	{
	}

	/// <summary>
	/// Called once a config has been re-read, for the object that holds it.
	/// </summary>
	protected void Refresh(GameObject obj)
	{
		Debug.Log("Config\tRefresh\t" + obj.name);
	}

	static float ParseFloat(string text)
	{
		return float.Parse(text.Trim(), CultureInfo.InvariantCulture);
	}
}
