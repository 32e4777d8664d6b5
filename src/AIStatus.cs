// Wait (roaming stop, police may strike) is not Waiting (paused, dead or in the tower view).
public enum AIStatus
{
	Idle,
	Move,
	Attack,
	AttackBoss,
	AttackPolice,
	IdleBoss,
	MoveToBoss,
	Wait,
	Waiting,
}
