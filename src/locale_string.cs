/// <summary>
/// A language pack entry: its key and its text in English, Italian, Russian, Spanish and a fifth
/// column.
/// </summary>
public class locale_string {
	public string name;
	public string[] text = new string[5];

	public void _locale_string(string nm, string t0, string t1, string t2, string t3, string t4) {
		name = nm;
		text[0] = t0;
		text[1] = t1;
		text[2] = t2;
		text[3] = t3;
		text[4] = t4;
	}
}
