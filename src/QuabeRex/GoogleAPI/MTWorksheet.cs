using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QuabeRex.GoogleAPI
{
    /// <summary>
    /// One worksheet's cells. Rows and columns count from 1, as in the sheet: cell "C20" is row 20,
    /// column 3.
    /// </summary>
    public class MTWorksheet
    {
        private readonly List<List<string>> _rows;

        /// <summary>
        /// Builds the worksheet from its CSV export (comma-separated; a field in double quotes may
        /// hold commas, line breaks and doubled quotes).
        /// </summary>
        public MTWorksheet(string csv)
        {
            _rows = ParseCsv(csv);
        }

        public int RowCount
        {
            get { return _rows.Count; }
        }

        /// <summary>
        /// Whether the cell exists and is not empty.
        /// </summary>
        public bool HasCell(int row, int col)
        {
            return GetValue(row, col).Length > 0;
        }

        /// <summary>
        /// The cell's text; empty for a cell outside the sheet.
        /// </summary>
        public string GetValue(int row, int col)
        {
            if (row < 1 || row > _rows.Count)
            {
                return string.Empty;
            }
            var cells = _rows[row - 1];
            return col >= 1 && col <= cells.Count ? cells[col - 1] : string.Empty;
        }

        public string GetValue(string cell)
        {
            int row, col;
            ParseCellName(cell, out row, out col);
            return GetValue(row, col);
        }

        /// <summary>
        /// The cell as an int; 0 when it is empty.
        /// </summary>
        public int GetIntValue(int row, int col)
        {
            var text = GetValue(row, col).Trim();
            return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The cell as a float; 0 when it is empty.
        /// </summary>
        public float GetFloatValue(int row, int col)
        {
            var text = GetValue(row, col).Trim();
            return text.Length == 0 ? 0f : float.Parse(text, CultureInfo.InvariantCulture);
        }

        public float GetFloatValue(string cell)
        {
            int row, col;
            ParseCellName(cell, out row, out col);
            return GetFloatValue(row, col);
        }

        /// <summary>
        /// "C20" gives row 20, column 3; "AA1" gives row 1, column 27.
        /// </summary>
        static void ParseCellName(string cell, out int row, out int col)
        {
            col = 0;
            int i = 0;
            for (; i < cell.Length && char.IsLetter(cell[i]); ++i)
            {
                col = col * 26 + (char.ToUpperInvariant(cell[i]) - 'A' + 1);
            }
            row = int.Parse(cell.Substring(i), CultureInfo.InvariantCulture);
        }

        static List<List<string>> ParseCsv(string csv)
        {
            var rows = new List<List<string>>();
            var row = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < csv.Length; ++i)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c != '"')
                    {
                        field.Append(c);
                    }
                    else if (i + 1 < csv.Length && csv[i + 1] == '"')
                    {
                        field.Append('"');
                        ++i;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n')
                    {
                        ++i;
                    }
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }
            // The last line may lack its line break.
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
