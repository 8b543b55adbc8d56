using System.Collections.Generic;

public static class ROHelper
{
	/// <summary>
	/// Turns the rows of a parsed CSV into one dictionary per row. The first row is the header:
	/// its cells (the attributes) become the keys of every later row. A row shorter than the
	/// header gets "" for the missing cells; cells past the header are dropped. Blank lines are skipped.
	/// </summary>
	public static List<Dictionary<string, string>> ConvertCsvListToDictWithAttributes(List<string[]> entries)
	{
		List<Dictionary<string, string>> result = new List<Dictionary<string, string>>();
		if (entries == null || entries.Count == 0)
		{
			return result;
		}
		string[] attributes = entries[0];
		for (int i = 1; i < entries.Count; i++)
		{
			string[] row = entries[i];
			if (row == null || (row.Length == 1 && string.IsNullOrEmpty(row[0])))
			{
				continue;
			}
			Dictionary<string, string> dict = new Dictionary<string, string>();
			for (int j = 0; j < attributes.Length; j++)
			{
				dict[attributes[j]] = j < row.Length ? row[j] : string.Empty;
			}
			result.Add(dict);
		}
		return result;
	}
}
