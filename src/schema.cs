/// <summary>
/// A puzzle: 108 cells; a value above 100 is a given clue (digit + 100), any other the solution.
/// </summary>
public class schema {
	public byte[] numeri = new byte[108];
}
