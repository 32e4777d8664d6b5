using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One pending notice: what happened (type) and what it carries. value is the new level, the
/// talent, buddy or car id, the travel chips or the offline coins; otherValue is the offline exp
/// and count the enemies killed offline.
/// </summary>
public class NoticeData {

	public NoticeType type;
	public ObscuredInt value = 0;
	public ObscuredInt otherValue = 0;
	public ObscuredInt count = 0;
}
