// Int constants compared with GameData.localTutorialIndex; from 18 on only the pvp tutorials remain, so the local tutorial is done.
public static class LocalTutorialIndex
{
	public const int TUTORIAL_FINISH = 18;
}
