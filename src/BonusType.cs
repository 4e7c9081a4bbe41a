/// <summary>
/// Kinds of pickup bonus, with NONE as the zero default value.
/// </summary>
public enum BonusType {
	NONE = 0,
	SHIELD = 1,
	INVISIBLE = 2,
	MONEY = 3,
	MULTIPLIER = 4
}
