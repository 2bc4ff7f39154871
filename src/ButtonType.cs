/// <summary>
/// Two values naming a button as moving left or right.
/// </summary>
public enum ButtonType
{
	GoLeft,
	GoRight
}
