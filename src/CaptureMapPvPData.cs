/*
 * Plain data record for an opponent's capture location in PvP; CapturePvpResultHandler reads its
 * id, name, icon, level and defense power to score and display a battle.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaptureMapPvpData{

	public ObscuredInt id = 0;
	public string playerName = string.Empty;

	public ObscuredInt defensePower = 0;
	public ObscuredInt playerIcon = 0;
	public ObscuredInt countryId = 0;
	public ObscuredInt level = 0;
	public ObscuredInt defenderCount = 0;
	public List<ObscuredInt> teamIds = new List<ObscuredInt>();
	public List<ObscuredInt> teamLevels = new List<ObscuredInt>();
	public ObscuredInt bossLevel = 1;
	public List<ObscuredInt> equipmentIds = new List<ObscuredInt>();
	public long playerId;
	public long attackScore;
}
