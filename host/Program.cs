// The start: does the engine's part and no more. It picks the phone platform and the data folder,
// creates the GameObject that holds GameStartUpManager (Unity's first scene), runs some frames,
// quits the game (OnApplicationQuit saves) and prints what the game logged.
//   dotnet run --project host -- [data-folder] [android|ios] [frames]
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		Application.persistentDataPath = args.Length > 0 ? args[0] : System.IO.Path.Combine(Environment.CurrentDirectory, "game-data");
		Application.platform = args.Length > 1 && args[1] == "ios" ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		int frames = args.Length > 2 ? int.Parse(args[2]) : 60;
		Debug.logged += Console.WriteLine;

		GameObject startUp = new GameObject("GameStartUpManager");
		startUp.AddComponent<GameStartUpManager>();
		Engine.RunFrames(frames);
		Engine.Quit();

		DataObject.UserProfile profile = StaticHelper.GetUserProfile();
		if (profile == null)
		{
			Console.WriteLine("no profile");
			return 1;
		}
		Console.WriteLine("profile: game id " + profile.getUserGameID() + ", floor " + profile.getUserCurrentFloor()
			+ ", coin " + GameData.coin + ", gun " + profile.getUserCurrentGun() + ", mask " + profile.getUserCurrentMask()
			+ ", bag " + profile.getUserCurrentBag() + ", saved in " + Application.persistentDataPath);
		return 0;
	}
}
