/// <summary>
/// Default plays the levels of a map against the clock. Custom plays for score.
/// </summary>
public enum GameMode {
	Default,
	Custom
}
