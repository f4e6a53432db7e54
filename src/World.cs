/// <summary>
/// World numbers with a rule of their own.
/// </summary>
public class World {
	// World 10 is built at height 1200; its camera shake needs the second animation.
	public const int Ores = 10;
}
