public enum PlayerType
{
	Ground,
	Bird
}
