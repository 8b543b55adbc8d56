// Stand-in for I2 Localization's CSV reader (I2.Loc.LocalizationReader): splits CSV text into rows of cells.
using System.Collections.Generic;
using System.Text;

namespace I2.Loc
{
	public static class LocalizationReader
	{
		// Cells split on the separator, rows on new lines (LF or CRLF); a quoted cell may hold separators,
		// new lines and doubled quotes (""). A trailing empty line adds no row.
		public static List<string[]> ReadCSV(string text, char separator)
		{
			List<string[]> rows = new List<string[]>();
			List<string> row = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (quoted)
				{
					if (c == '"')
					{
						if (i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i += 2; continue; }
						quoted = false;
					}
					else
						cell.Append(c);
					i++;
					continue;
				}
				if (c == '"' && cell.Length == 0)
					quoted = true;
				else if (c == separator)
				{
					row.Add(cell.ToString());
					cell.Length = 0;
				}
				else if (c == '\r' || c == '\n')
				{
					if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
						i++;
					row.Add(cell.ToString());
					cell.Length = 0;
					rows.Add(row.ToArray());
					row.Clear();
				}
				else
					cell.Append(c);
				i++;
			}
			if (cell.Length > 0 || row.Count > 0)
			{
				row.Add(cell.ToString());
				rows.Add(row.ToArray());
			}
			return rows;
		}
	}
}
