/// <summary>
/// A record kept for the player on the game's server.
/// </summary>
public interface IModel {
}
