// NormalMap, QuickMission and Normal_SinglePlayer are other names of the normal city mode (Adventure).
public enum GameModeStatus
{
	Adventure = 0,
	CaptureMap_PvpEmemy = 1,
	Competition = 2,
	NormalMap = Adventure,
	QuickMission = Adventure,
	Normal_SinglePlayer = Adventure,
}
