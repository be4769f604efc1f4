public enum GameState {
	Playing,
	Menu,
	GameOver
}
