// Stand-in for Stan's Assets' Android Native GooglePlayConnection: Google Play Games sign-in. Connect
// signs in at once and reports it through ActionConnectionResultReceived and ActionPlayerConnected.
using System;
using SA.Common.Pattern;

public enum GPConnectionState {
	STATE_UNCONFIGURED,
	STATE_DISCONNECTED,
	STATE_CONNECTING,
	STATE_CONNECTED
}

public class GooglePlayConnectionResult {

	public GooglePlayConnectionResult(int code) {
		this.code = code;
	}

	// 0 is SUCCESS, as in Google's ConnectionResult codes.
	public int code;
	public bool IsSuccess { get { return code == 0; } }
}

public class GooglePlayConnection : Singleton<GooglePlayConnection> {

	public static event Action ActionPlayerConnected = delegate { };
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };

	// Test control: a test may set it back to STATE_DISCONNECTED to sign the player out.
	public static GPConnectionState State { get; set; }

	public void Connect() {
		if (State == GPConnectionState.STATE_CONNECTED || State == GPConnectionState.STATE_CONNECTING) {
			return;
		}
		State = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived(new GooglePlayConnectionResult(0));
		ActionPlayerConnected();
	}
}
