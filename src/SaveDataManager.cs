/// <summary>
/// Writes the current profile to the save file that StaticHelper.LoadUserProfile_Locally reads.
/// </summary>
public static class SaveDataManager
{
	public static void SaveGame_Now()
	{
		StaticHelper.SaveInternal(StaticHelper.saveGameKey, StaticHelper.SaveFilePath());
	}
}
