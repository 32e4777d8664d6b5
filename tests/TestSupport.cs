// What every test shares: a fresh engine scene, a data folder of the test's own, a phone platform,
// and the game started as the host starts it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		Engine.Reset();
		dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = dataPath;
		Application.platform = RuntimePlatform.Android;
		Debug.messages.Clear();
		NewProcess();
	}

	/// <summary>A new run of the app: the game's statics that no profile load sets start over, as
	/// in a fresh process.</summary>
	protected static void NewProcess()
	{
		typeof(TimeManager).GetField("isClosed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(TimeManager).GetField("isInitTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (CodeStage.AntiCheat.ObscuredTypes.ObscuredBool)true);
		GameData.isAutoCallBoss = false;
		GameData.policeAttentionValue = 0;
	}

	/// <summary>Does what the host does: the GameObject with GameStartUpManager, whose Awake loads
	/// the save or makes a new profile and fills GameData.</summary>
	protected static GameStartUpManager StartGame()
	{
		return new GameObject("GameStartUpManager").AddComponent<GameStartUpManager>();
	}

	/// <summary>A scene object with the component T, as a scene would hold it.</summary>
	protected static T Make<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}
}
