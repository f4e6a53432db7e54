/// <summary>
/// The requests the game's server answers.
/// </summary>
public enum APIMode {
	GetUserID
}
