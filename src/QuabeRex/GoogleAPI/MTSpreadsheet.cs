using System.Collections.Generic;
using System.IO;

namespace QuabeRex.GoogleAPI
{
    /// <summary>
    /// A downloaded spreadsheet: its worksheets by title, each built from the worksheet's CSV export.
    /// </summary>
    public class MTSpreadsheet
    {
        private readonly Dictionary<string, MTWorksheet> _worksheets = new Dictionary<string, MTWorksheet>();

        /// <summary>
        /// The spreadsheet of the CSV exports in a folder: one file a worksheet, named by its title.
        /// </summary>
        public static MTSpreadsheet Load(string folder)
        {
            var doc = new MTSpreadsheet();
            foreach (var file in Directory.GetFiles(folder, "*.csv"))
            {
                doc.Add(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
            }
            return doc;
        }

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
