// The text tables. Every table loads through the game's own GameLanguageManager and holds
// every id the code reads; the settings dropdown switches the language and refreshes the labels; a
// new player gets the table of the device language.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test calls StartGame before creating the language manager, and reads
/// GameLanguageManager.languageMap only after StartLanguageManager has stepped the engine once.
/// </summary>
public class TextTablesTests : GameTest
{
	// The ids written as literals in src/ (languageMap[1014] and the like).
	const string LiteralIds =
		"100 1001 1002 1003 1010 1011 1012 1013 1014 1015 1016 1017 1018 1019 1020 1021 1022 1023 1024 1025 " +
		"1026 1027 1032 1034 1035 1036 1037 1038 1042 1043 1044 1045 1051 1052 1072 1074 1084 1085 1086 1087 " +
		"1088 1089 1090 1091 1093 1099 2003 2006 2007 2010 2014 2016 2018 2019 2020 2021 2022 2028 2029 2030 " +
		"2031 2032 2033 2034 2035 2036 2037 2038 2045 2046 2047 2048 2051 2052 2057 2058 2059 2060 2061 2062 " +
		"3001 3002 3003 4010 5001 5002 5003 5004 5005 5006 5007 5008 5009 5010 5011 5012 5014 5015 5016 5017 " +
		"5018 5019 5022 5024 5025 5026 5027 5028 5029 5030 5031 5032 5036 5038 5039 5040 5041 6004 6005 6006 " +
		"7001 7002 7003 7004 7005 8001 8002 8005 8012 8014 8015 8017 8031 8032 8033 8034 8035 8036 8037 8038 " +
		"8039 8040 8041 8043 8044 8045 8046 8047 8048 8049 8050 8051 8052 8053 8054 8055 8056 8057 8058 8059 " +
		"8060 8061 8062 8063 8069 8100 8101 8102 8103 8104 8105 8106 8107 8108 8109 8110 8210 8211 8212 8213 " +
		"8214 8215 8216 8217 8218 8219 8220 8221 50001 50002 50003 50004 50005 50006 50007 50008 50009 50010 " +
		"60002 60003 60004 60005 80000 90001 90002 90003 90005 90006 90007 90008 90009 100001 100002 100003 100004";

	/// <summary>The ids the code reads: the literals, the enum ids, the computed ranges (country of
	/// floors 1..90, speech bubbles 1..10, mask index 0..14, bag index 0..10) and every text id the
	/// GameDatabase tables hand out.</summary>
	static HashSet<int> IdsTheCodeReads()
	{
		// Split(' ') keeps empty entries, and int.Parse throws on them, so LiteralIds must keep
		// exactly one space between ids and none at either end.
		var ids = new HashSet<int>(LiteralIds.Split(' ').Select(int.Parse));
		ids.Add((int)LanguageType.NoAdsAvailable);
		ids.Add((int)LanguageType.Fifty);
		ids.Add((int)GameTextCVSType.VersionInformation);
		// Each pass adds four ids: for example, i = 3 adds Country + 3, 800003, 800103 and 800203.
		for (int i = 1; i <= 10; i++)
		{
			ids.Add((int)GameTextCVSType.Country + i);
			ids.Add(800000 + i); ids.Add(800100 + i); ids.Add(800200 + i);
		}
		// There are fifteen ids, 910001 to 910015, for indexes 0 to 14. The next line adds eleven
		// ids, 900001 to 900011, for indexes 0 to 10.
		for (int i = 0; i < 15; i++) ids.Add(910001 + i);
		for (int i = 0; i < 11; i++) ids.Add(900001 + i);
		// These loops read whatever the GameDatabase maps hold when this is called, which in the
		// test is after StartGame. The set drops any id that two tables share.
		foreach (var d in GameDatabase.buddyMap.Values) ids.Add(d.getName());
		foreach (var d in GameDatabase.carMap.Values) ids.Add(d.getName());
		foreach (var d in GameDatabase.captureDefenderMap.Values) ids.Add(d.getName());
		foreach (var d in GameDatabase.equirpmentSpecialEffectMap.Values) ids.Add(d.getName());
		foreach (var d in GameDatabase.itemDatabase.Values) ids.Add(d.getName());
		foreach (var d in GameDatabase.talentMap.Values) { ids.Add(d.getName()); ids.Add(d.getDescription()); }
		foreach (var d in GameDatabase.towerBuildingMap.Values) { ids.Add(d.getName()); ids.Add(d.getDescription()); }
		foreach (var d in GameDatabase.undergroundBuildingMap.Values) { ids.Add(d.getName()); ids.Add(d.getDescription()); }
		foreach (var d in GameDatabase.cityMap.Values) { ids.Add(d.getCityName()); ids.Add(d.getBossName()); }
		return ids;
	}

	static GameLanguageManager StartLanguageManager()
	{
		GameLanguageManager manager = Make<GameLanguageManager>();
		// A single engine step after adding the component is all the tests wait before they read
		// the table.
		Engine.Step();
		return manager;
	}

	[Fact]
	public void EveryTableHoldsEveryIdTheCodeReadsAndTheSameIdsAsEnglish()
	{
		StartGame();
		GameLanguageManager manager = StartLanguageManager();
		// This is a copy into a new set taken before any switch, so it stays the first loaded
		// table and is the reference named "English" below, even as ChangeLanguage changes the
		// map.
		HashSet<int> english = new HashSet<int>(GameLanguageManager.languageMap.Keys);
		HashSet<int> needed = IdsTheCodeReads();

		// The loop walks the int values from English to Portuguese inclusive, so every language it
		// checks must lie between those two in the enum.
		for (int language = (int)LanguageType.English; language <= (int)LanguageType.Portuguese; language++)
		{
			GameData.localGameLanguage = language;
			manager.ChangeLanguage();
			// The static map is read again after each switch rather than held from before it.
			Dictionary<int, string> map = GameLanguageManager.languageMap;
			string name = ((LanguageType)language).ToString();
			// The failure message names the missing ids; for example, a table without 5004 fails
			// with "German lacks 5004".
			Assert.True(needed.IsSubsetOf(map.Keys), name + " lacks " + string.Join(" ", needed.Except(map.Keys)));
			Assert.True(english.SetEquals(map.Keys), name + " differs from English");
			// This rejects any text that is empty or only whitespace, and any text holding a
			// carriage return.
			Assert.DoesNotContain(map.Values, v => v.Trim().Length == 0 || v.Contains("\r"));
		}
	}

	[Fact]
	public void SettingsDropdownSwitchesTheTableAndRefreshesLabels()
	{
		StartGame();
		StartLanguageManager();
		// The table loaded at start is English here, so the Japanese texts checked below can only
		// come from the switch.
		Assert.Equal("Confirm", GameLanguageManager.languageMap[1014]);
		GameObject label = new GameObject("label");
		Text labelText = label.AddComponent<Text>();
		// The label is tied to id 1014, so its Text must change with the table and not only the
		// map.
		label.AddComponent<GameTextLoader>().languageIndex = 1014;

		Make<BattleManager>();
		InterfaceManager hud = Make<InterfaceManager>();
		hud.floorCountryName = new GameObject("floorCountryName").AddComponent<Text>();
		Make<CityNameAnimationHandler>();
		// The view object stays inactive while its fields are set and is activated only once all
		// of them are filled.
		GameObject v = new GameObject("SettingViewHandler");
		v.SetActive(false);
		SettingViewHandler view = v.AddComponent<SettingViewHandler>();
		view.versionText = new GameObject("version").AddComponent<Text>();
		view.languageMenu = new GameObject("language").AddComponent<Dropdown>();
		// The options run from index 0 to Portuguese, so a dropdown index equals the LanguageType
		// value, which the value set below relies on.
		for (int i = 0; i <= (int)LanguageType.Portuguese; i++)
			view.languageMenu.options.Add(new Dropdown.OptionData(GameLanguageManager.getLanuageName((LanguageType)i)));
		view.onEffect = new GameObject("effect").AddComponent<Toggle>();
		view.onCityProps = new GameObject("props").AddComponent<Toggle>();
		view.onCityTraffic = new GameObject("traffic").AddComponent<Toggle>();
		view.onShadow = new GameObject("shadow").AddComponent<Toggle>();
		v.SetActive(true);

		// Setting the dropdown's value does what a player's pick does. The checks then follow the
		// switch into GameData, the table, the tied label, the HUD's floor line and the version
		// text.
		view.languageMenu.value = (int)LanguageType.Japanese;

		Assert.Equal((int)LanguageType.Japanese, (int)GameData.localGameLanguage);
		Assert.Equal("決定", GameLanguageManager.languageMap[1014]);
		Assert.Equal("決定", labelText.text);
		Assert.Equal("国 1 - 都市 1", hud.floorCountryName.text);
		Assert.Equal("バージョン: " + Application.version, view.versionText.text);
	}

	[Fact]
	public void NewPlayerGetsTheTableOfTheDeviceLanguage()
	{
		// The device language is set before StartGame, because only the new profile made there
		// takes it. The finally block puts English back for the tests that follow, since the
		// engine statics are shared.
		Application.systemLanguage = SystemLanguage.German;
		try
		{
			StartGame();
			Assert.Equal((int)LanguageType.German, (int)GameData.localGameLanguage);
			StartLanguageManager();
			Assert.Equal("Bestätigen", GameLanguageManager.languageMap[1014]);
		}
		finally
		{
			Application.systemLanguage = SystemLanguage.English;
		}
	}
}
