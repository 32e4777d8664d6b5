// Stand-in for Stan's Assets' Android Native GooglePlaySavedGamesManager: Google Play Games saved
// games. Snapshots are kept in memory by name (Snapshots); loading answers at once with a copy of
// what was saved under the name. Nothing is saved or loaded while the player is not signed in. The
// description, cover image and played time of a snapshot are taken and not kept.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class GP_Snapshot {

	public GP_Snapshot(byte[] bytes) {
		this.bytes = bytes;
	}

	public byte[] bytes { get; private set; }
}

public class GP_SpanshotLoadResult : GooglePlayResult {

	public GP_SpanshotLoadResult(GP_Snapshot snapshot, bool succeeded, string message) : base(succeeded, message) {
		Snapshot = snapshot;
	}

	public GP_Snapshot Snapshot { get; private set; }
}

public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager> {

	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded = delegate { };

	public static readonly Dictionary<string, GP_Snapshot> Snapshots = new Dictionary<string, GP_Snapshot>();

	private static bool IsConnected {
		get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
	}

	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, byte[] data, long playedTime) {
		if (IsConnected) {
			Snapshots[name] = new GP_Snapshot((byte[])data.Clone());
		}
	}

	public void LoadSpanshotByName(string name) {
		GP_Snapshot s;
		if (!IsConnected) {
			ActionGameSaveLoaded(new GP_SpanshotLoadResult(null, false, "Player is not connected"));
		} else if (!Snapshots.TryGetValue(name, out s)) {
			ActionGameSaveLoaded(new GP_SpanshotLoadResult(null, false, "No snapshot named " + name));
		} else {
			ActionGameSaveLoaded(new GP_SpanshotLoadResult(new GP_Snapshot((byte[])s.bytes.Clone()), true, "Snapshot loaded"));
		}
	}
}
