/*
 * Loads three resurrection value ranges from fixed cells of the worksheet named 通用 and then
 * refreshes this config on its game object.
 */
using UnityEngine;
using QuabeRex.GoogleAPI;

public class ResurrectionConfig : Config {
	public Section resurrectionStoneDropSection;
	public Section normalResurrectSection;
	public Section fastResurrectSection;

	public override void UpdateConfig(MTSpreadsheet doc)
	{
		MTWorksheet sheet = doc.GetWorksheet ("通用");
		resurrectionStoneDropSection = Config.ParseSection(sheet, "C8");
		normalResurrectSection = Config.ParseSection (sheet, "C9");
		fastResurrectSection = Config.ParseSection (sheet, "C10");
		this.Refresh (gameObject);
	}
}
