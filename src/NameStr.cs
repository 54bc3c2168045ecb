/// <summary>
/// The parts of a dancer's sprite name, joined Front + Num + Mid + Color + Last.
/// </summary>
public struct NameStr {
	public string FrontNameStr;
	public string NumNameStr;
	public string MidNameStr;
	public string ColorNameStr;
	public string LastNameStr;
}
