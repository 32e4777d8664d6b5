/// <summary>
/// Three points of a rect from top down: Top 0, Middle 1, Bottom 2.
/// </summary>
public enum RectPoint
{
	Top,
	Middle,
	Bottom,
}
