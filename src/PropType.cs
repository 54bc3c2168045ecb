/// <summary>
/// Kinds of prop a FrogProp carries, set as the scene builds each prop.
/// </summary>
public enum PropType {
	addTime,
	block,
	addSpeed,
	bg
}
