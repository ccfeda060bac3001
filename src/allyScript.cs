/// <summary>
/// A bear of the herd. isAlly makes it follow the player; iFuckedWithYou marks a bred ally and
/// iAmYourChild a cub.
/// </summary>
public class allyScript : WalkingBotController
{
	public bool iFuckedWithYou;

	public bool iAmYourChild;
}
