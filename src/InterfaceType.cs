/// <summary>
/// Two values by order: Battle is 0 and the default, Tower 1.
/// </summary>
public enum InterfaceType
{
	Battle,
	Tower,
}
