/// <summary>
/// Eight movement directions used for attacks, plus none for no direction.
/// </summary>
public enum AttackDirection {
	left,
	right,
	up,
	down,
	upright,
	upleft,
	downright,
	downleft,
	none
}
