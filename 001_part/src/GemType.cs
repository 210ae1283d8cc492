// None first: a hole or row slot not yet given a colour reads as None. The colours follow Gem.GetGemType's numbers 1-6.
public enum GemType
{
	None,
	Red,
	Blue,
	Green,
	Orange,
	Pink,
	Purple
}
