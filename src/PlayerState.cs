public enum PlayerState
{
	GROUND
}
