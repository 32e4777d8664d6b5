// Member names are the store SKUs (parsed with Enum.Parse).
public enum PurchaseItem
{
	starter_pack_a,
	starter_pack_b,
	diamond_40,
	diamond_75,
	diamond_190,
	diamond_348,
	diamond_832,
	diamond_1806,
}
