namespace Parameter
{
    /// <summary>
    /// One enemy at one difficulty level. speed is in world units per second.
    /// </summary>
    public class Enemy
    {
        public int id;
        public int health;
        public int value;
        public float speed;
        public bool isBoss;
        public bool isAir;
    }
}
