// Stand-in for Stan's Assets' iOS Native iCloudManager and iCloudData: iCloud key-value storage,
// kept in memory (Data). iCloud is ready as soon as the manager starts (Awake reports OnCloudInitAction);
// requestDataForKey answers at once with what setData stored under the key.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;

public class iCloudData {

	public iCloudData(string key, byte[] bytes) {
		Key = key;
		bytesValue = bytes;
	}

	public string Key { get; private set; }
	public byte[] bytesValue { get; private set; }
	public bool IsEmpty { get { return bytesValue == null || bytesValue.Length == 0; } }
}

public class iCloudManager : Singleton<iCloudManager> {

	public static event Action<Result> OnCloudInitAction = delegate { };
	public static event Action<iCloudData> OnCloudDataReceivedAction = delegate { };

	public static readonly Dictionary<string, byte[]> Data = new Dictionary<string, byte[]>();

	void Awake() {
		OnCloudInitAction(new Result());
	}

	public void setData(string key, byte[] value) {
		Data[key] = (byte[])value.Clone();
	}

	public void requestDataForKey(string key) {
		byte[] value;
		Data.TryGetValue(key, out value);
		OnCloudDataReceivedAction(new iCloudData(key, value == null ? null : (byte[])value.Clone()));
	}
}
