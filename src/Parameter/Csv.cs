using System.Collections.Generic;
using System.Globalization;

namespace Parameter
{
    /// <summary>
    /// Reads a plain CSV table from Resources/&lt;name&gt;.csv: the first line is a header, cells hold
    /// no commas.
    /// </summary>
    internal static class Csv
    {
        public static List<string[]> Read(string name)
        {
            List<string[]> rows = new List<string[]>();
            string[] lines = UnityEngine.Resources.Load<UnityEngine.TextAsset>(name).text.Split('\n');

            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length > 0)
                    rows.Add(line.Split(','));
            }

            return rows;
        }

        public static float Float(string cell)
        {
            return float.Parse(cell, CultureInfo.InvariantCulture);
        }
    }
}
