/*
 * Keeps the user profile in a static key-value store and moves it to and from encrypted local save
 * files. The profile lives under one fixed key. GetUserProfile reads it, UpdateUserProfile
 * replaces it, and CreateNewProfile stores a fresh one before requesting a save. Saving serializes
 * the stored profile with BinaryFormatter and writes the bytes through ES2 under a password.
 * Loading tries the main file, then a backup, and installs the first profile that deserializes. It
 * also offers delayed callbacks, millisecond epoch time helpers that shift by eight hours, and a
 * particle emission setter.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class StaticHelper : MonoBehaviour
{
	#region Update Method

	/// <summary>
	/// Runs work once after the given number of seconds on the parent's coroutine runner, so
	/// deactivating or destroying the parent's object first stops it.
	/// </summary>
	static public void DispatchAfter(MonoBehaviour parent, System.Action work, float time)
	{
		parent.StartCoroutine(RunAfterTime(work, time));
	}
	
	private static IEnumerator RunAfterTime(System.Action work, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		work();
		work = null;
	}
	#endregion

	

	#region Login Manager

	#region General Property 
	internal const String saveGameKey = "SAVE_GAME_KEY_PLACEHOLDER";
	#endregion   

	#endregion

	#region Static Method
	/// <summary>
	/// Stores the new profile before the save is requested, replacing any earlier one.
	/// </summary>
	static public DataObject.UserProfile CreateNewProfile()
	{
		DataObject.UserProfile up = new DataObject.UserProfile();
		
		PutValue(up, "StaticHelper_UserProfile");
		
		SaveUserProfile_Locally();
		
		return up;
	}

	public static Color Resturant_Color = new Color(48f / 255f, 1, 0f);
	public static Color Business_Color =  new Color(0f, 1.0133333f, 1f);
	public static Color Shopping_Color = new Color(1, 144f / 255f, 0f);
	public static Color Entertainment_Color = new Color(246f / 255f, 1, 0f);
	public static Color Science_Color = new Color(241f / 255f, 88f / 255f, 225f / 255f);

	#endregion

	#region Static Dictionary Intializler

	/// <summary>
	/// Process-wide store keyed by string; entries last until they are replaced.
	/// </summary>
	static private Dictionary<string, DataObject.IContent> staticDataDictionary = new Dictionary<string, DataObject.IContent>();
	#endregion






	#region Getter and Putter

	

	static public void PutValue(DataObject.IContent value, string key)
	{
		// Adding an existing key would throw, so the old entry is removed first, making the last
		// write win.
		if(!staticDataDictionary.ContainsKey(key))
		{
			staticDataDictionary.Add(key, value);
		}
		else
		{
			staticDataDictionary.Remove(key);
			staticDataDictionary.Add(key, value);
		}
	}

	static public DataObject.IContent GetValue(string key)
	{
		// A missing key yields null rather than throwing.
		if(staticDataDictionary.ContainsKey(key))
		{
			return staticDataDictionary[key];
		}
		else
		{	
			return null;
		}
	}
	#endregion

	#region DataObject Reference Static Method
	
	static public DataObject.UserProfile GetUserProfile()
	{
		// Returns null when no profile is stored; the cast throws if the key holds some other
		// IContent type.
		if(GetValue("StaticHelper_UserProfile") != null)
		{
			DataObject.UserProfile up = (DataObject.UserProfile)GetValue("StaticHelper_UserProfile");
			return up;
		}
		else
		{
			return null;
		}
	}

	// UserProfile Source and Method
	public static byte[] UserProfileToByteArray()
	{
		// Serializes the profile currently in the store, not a value passed in.
		BinaryFormatter bf = new BinaryFormatter();
		using (var ms = new MemoryStream())
		{
			bf.Serialize(ms, StaticHelper.GetUserProfile());
			return ms.ToArray();
		}
	}
	
	public static DataObject.UserProfile ByteArrayToUserProfile(byte[] arrBytes)
	{	
		// Any failure returns null instead of throwing, whether from bytes that aren't a
		// UserProfile or from a null array.
		try
		{   	
			using (var memStream = new MemoryStream())
			{
				var binForm = new BinaryFormatter();
				memStream.Write(arrBytes, 0, arrBytes.Length);
				// Rewinds after writing, because Deserialize reads from the current position.
				memStream.Seek(0, SeekOrigin.Begin);
				var upJustToObject = (DataObject.UserProfile)binForm.Deserialize(memStream);
				return upJustToObject;
			}
		}
		catch(Exception)
		{
			return null;
		}
	}

	static public void UpdateUserProfile(DataObject.UserProfile UserProfile)
	{
		PutValue(UserProfile, "StaticHelper_UserProfile");
	}
	#endregion

	static public string SaveFilePath()
	{
		// Mobile players use persistent data; other platforms use streaming assets.
		if(Application.platform == RuntimePlatform.Android)
		{
			return Application.persistentDataPath + "/";
		}

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return Application.persistentDataPath + "/";
		}

		return Application.streamingAssetsPath + "/";
	}

	#region Save Data to local and load data from local

	static public void SaveUserProfile_Locally()
	{	
		try
		{	
			// Errors from the save are logged and swallowed, so callers get no sign of failure.
			SaveDataManager.SaveGame_Now();
		}
		catch(Exception e)
		{
			Debug.LogError(e.ToString());
		}
	}

    private static object locker = new object();
    static internal void SaveInternal(string password, string filePath)
    {
		// The lock stops two threads from serializing and writing the save at the same time; the
		// encryption options travel in the ES2 path string.
		lock(locker)
		{
			ES2.Save(UserProfileToByteArray(), filePath + "savedGames?encrypt=true&password="+password);
		}
    }

    
	static public bool LoadUserProfile_Locally()
	{
		// Falls back to the backup only if the main file is missing or fails to load.
		if(!LoadUserProfile_Locally_Password(saveGameKey))
		{
			return LoadUserProfile_Locally_Password_Backup(saveGameKey);
		}
		else
		{
			return true;
		}
	}

	static private bool LoadUserProfile_Locally_Password_Backup(String password)
	{

		
		try
		{
			if(ES2.Exists(SaveFilePath() + "savedGamesBackup?encrypt=true&password="+password))
			{
				// A backup that exists but won't deserialize counts as failure and leaves the
				// stored profile unchanged.
				DataObject.UserProfile cProfile = ByteArrayToUserProfile(ES2.LoadArray<Byte>(SaveFilePath() + "savedGamesBackup?encrypt=true&password="+password));
				if(cProfile != null)
				{
					UpdateUserProfile(cProfile);
				}
				else
				{
					return false;
				}

				return true;
			}
			else
			{
				return false;
			}
		}
		catch(Exception)
		{
			return false;
		}
	}

	static private bool LoadUserProfile_Locally_Password(String password)
	{	
		try
		{
			if(ES2.Exists(SaveFilePath() + "savedGames?encrypt=true&password="+password))
			{
				// A main file that exists but won't deserialize also fails and leaves the stored
				// profile as it was.
				DataObject.UserProfile cProfile = ByteArrayToUserProfile(ES2.LoadArray<Byte>(SaveFilePath() + "savedGames?encrypt=true&password="+password));
				if(cProfile != null)
				{
					UpdateUserProfile(cProfile);
				}
				else
				{
					
					Debug.Log("Current profile == null");
					return false;
				}

				return true;
			}
			else
			{
				return false;
			}
		}
		catch(Exception)
		{
			return false;
		}
	}

	#endregion



	#region Functions

    

    static public ObscuredLong getTimeNowInJavaLong()
	{
		// Milliseconds since the Unix epoch, counted in UTC.
		System.DateTime timeZero = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		long timeMilliSec = (long)(DateTime.UtcNow - timeZero).TotalMilliseconds; 
		return timeMilliSec;
	}

	static public System.DateTime getTimeFromJavaLong(long javaTime)
	{
		// The base is moved eight hours later, so the result is UTC plus eight hours; for example,
		// javaTime 0 gives 08:00 on the epoch day.
		System.DateTime timeZero = new System.DateTime(1970, 1, 1, 8, 0, 0, DateTimeKind.Utc);
		timeZero = timeZero.AddMilliseconds(javaTime);
		return timeZero;
	}

	static public System.DateTime getTimeNow()
	{
		System.DateTime utc;
		utc = new DateTime();
		// Current time as UTC plus eight hours, the same offset getTimeFromJavaLong applies.
		utc = DateTime.UtcNow.AddHours(8);
		return utc;

	}

	static public ObscuredLong getTimeInJavaLong(System.DateTime _dt)
	{
		System.DateTime timeZero = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Subtracts eight hours first, so getTimeInJavaLong(getTimeFromJavaLong(x)) returns x.
		long timeMilliSec = (long)(_dt - new TimeSpan(8, 0, 0) - timeZero).TotalMilliseconds;
		return timeMilliSec;
	}

	static public void ActiveEmployeeSkill(ParticleSystem skill_PE, float emissionBase, float skillLv)
	{
		skill_PE.gameObject.SetActive(true);
		ParticleSystem.EmissionModule emModule = skill_PE.emission;
		ParticleSystem.MinMaxCurve emRate = emModule.rate;
		// The emission rate becomes base times level; for example, base 5 at level 3 sets the
		// curve's constant maximum to 15.
		emRate.constantMax = emissionBase * skillLv;
		// The curve is a struct copy, so it must be assigned back for the change to take effect.
		emModule.rate = emRate;
		
		skill_PE.Play(); 
	}
	#endregion

	#region Extension In Game Use

	#endregion
}
