/*
 * Keeps the weapon rows as raw text, loaded once on first use of Instance, and answers by
 * position: a weapon's id is its row index, not its id column.
 */
using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The special weapon table (weapons.csv: id, name, description).
    /// </summary>
    public class WeaponParameter
    {
        static WeaponParameter instance;
        List<string[]> rows;

        public static WeaponParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new WeaponParameter();

                return instance;
            }
        }

        WeaponParameter()
        {
            rows = Csv.Read("weapons");
        }

        public int GetNumberOfWeapon()
        {
            return rows.Count;
        }

        public string GetWeaponName(int id)
        {
            // Column 1 holds the name and column 2 the description; an id past the last row
            // throws.
            return rows[id][1];
        }

        public string GetWeaponDescription(int id)
        {
            return rows[id][2];
        }
    }
}
