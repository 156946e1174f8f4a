namespace Parameter
{
    /// <summary>
    /// One map: its area, the stars needed to play it, and the battle's start money, health and
    /// number of lines per gate.
    /// </summary>
    public class MapInfo
    {
        public int id;
        public int areaId;
        public string name;
        public string description;
        public int starRequirement;
        public int money;
        public int health;
        public int lineCount;
    }
}
