/// <summary>
/// One cell of the board: its number, its bits (1 a given clue, 4 a wrong entry, 8 notes shown
/// instead of the number), four notes and the board's cell object that shows it.
/// </summary>
public class cell_data {
	public byte number;
	public int bits;
	public byte[] notes = new byte[4];
	public cell _cell;
}
