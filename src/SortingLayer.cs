// The game's own sort order (Higher = descending, Lower = ascending); shadows UnityEngine.SortingLayer.
public enum SortingLayer
{
	Higher,
	Lower,
}
