// Constants of GameModeStatus: the code compares BattleManager.gameMode with them. Both name the normal city mode.
public static class GameMode
{
	public const GameModeStatus Normal = GameModeStatus.Adventure;
	public const GameModeStatus City = GameModeStatus.Adventure;
}
