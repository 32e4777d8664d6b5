/// <summary>
/// Four weather states: Sun 0, Raining 1, RaingingAndLighting 2, Fog 3.
/// </summary>
public enum WeatherType
{
	Sun,
	Raining,
	RaingingAndLighting,
	Fog,
}
