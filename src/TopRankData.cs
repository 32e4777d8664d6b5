/*
 * Holds one ranked entry; the anti-cheat library's obscured types store id, score, icon and flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class TopRankData
{
    /// <summary>
    /// Rank is a plain int, unlike the other numeric fields.
    /// </summary>
    public int rank;
    public ObscuredLong id;
    public string name;
    public ObscuredInt score;
    public ObscuredInt icon;
    public ObscuredInt flag;
}
