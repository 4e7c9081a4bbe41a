/// <summary>
/// Phases of a game session, with NONE as the zero default.
/// </summary>
public enum GameState {
	NONE = 0,
	INIT = 1,
	PLAY = 2,
	LOSE = 3
}
