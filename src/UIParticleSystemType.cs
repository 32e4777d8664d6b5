/// <summary>
/// Three UI particle kinds: SmallSuccess 0, BigSuccess 1, BossChangeStage 2.
/// </summary>
public enum UIParticleSystemType
{
	SmallSuccess,
	BigSuccess,
	BossChangeStage,
}
