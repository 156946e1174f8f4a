using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The star table (stars.csv: battleLevel, minimum health percent left, stars), each level's
    /// rows from the highest threshold down.
    /// </summary>
    public class StarParameter
    {
        static StarParameter instance;
        List<string[]> rows;

        public static StarParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new StarParameter();

                return instance;
            }
        }

        StarParameter()
        {
            rows = Csv.Read("stars");
        }

        /// <summary>
        /// The stars of the first row of battleLevel whose threshold the health left reaches; 0 if
        /// none.
        /// </summary>
        public int GetStar(int battleLevel, int healthPercentLeft)
        {
            foreach (string[] c in rows)
            {
                if (int.Parse(c[0]) == battleLevel && healthPercentLeft >= int.Parse(c[1]))
                    return int.Parse(c[2]);
            }

            return 0;
        }
    }
}
