/// <summary>
/// Kinds of game entity: the player, a kaiju or a building.
/// </summary>
public enum EntityType {
	Player,
	Kaiju,
	Building
}
