/// <summary>
/// The screen or page the game is on.
/// </summary>
public enum GameState {
	GAMEMENU,
	GAMEMAP,
	GAMELEVEL,
	GAMESHOP,
	GAMESETTING,
	GAMESWITCHWEAPONS,
	GAMERANK,
	GAMEPLAY,
	GAMEOVER,
	GAMERATE
}
