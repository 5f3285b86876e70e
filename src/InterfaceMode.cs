/// <summary>
/// Screen the interface shows: the game, the win screen or the lose screen.
/// </summary>
public enum InterfaceMode
{
	Game,
	Win,
	Loose
}
