// Stand-ins for Stan's Assets' native pop-ups: IOSNativePopUpManager.showMessage and
// AndroidMessage.Create. The messages shown are kept in memory (Shown: title, message) so a test can
// read them.
using System.Collections.Generic;

public static class IOSNativePopUpManager {

	public static readonly List<KeyValuePair<string, string>> Shown = new List<KeyValuePair<string, string>>();

	public static void showMessage(string title, string message) {
		Shown.Add(new KeyValuePair<string, string>(title, message));
	}
}

public class AndroidMessage {

	public static readonly List<KeyValuePair<string, string>> Shown = new List<KeyValuePair<string, string>>();

	public string title;
	public string message;

	public static AndroidMessage Create(string title, string message) {
		Shown.Add(new KeyValuePair<string, string>(title, message));
		return new AndroidMessage { title = title, message = message };
	}
}
