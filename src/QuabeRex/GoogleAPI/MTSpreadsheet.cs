using System.Collections.Generic;

namespace QuabeRex.GoogleAPI
{
    /// <summary>
    /// A downloaded spreadsheet: its worksheets by title, each built from the worksheet's CSV export.
    /// </summary>
    public class MTSpreadsheet
    {
        private readonly Dictionary<string, MTWorksheet> _worksheets = new Dictionary<string, MTWorksheet>();

        /// <summary>
        /// Adds (or replaces) the worksheet of that title from its CSV text.
        /// </summary>
        public MTWorksheet Add(string title, string csv)
        {
            var sheet = new MTWorksheet(csv);
            _worksheets[title] = sheet;
            return sheet;
        }

        /// <summary>
        /// The worksheet of that title, or null.
        /// </summary>
        public MTWorksheet GetWorksheet(string title)
        {
            MTWorksheet sheet;
            _worksheets.TryGetValue(title, out sheet);
            return sheet;
        }
    }
}
