namespace Parameter
{
    /// <summary>
    /// One tower level. Distances, speeds and sizes are in hundredths of a world unit, times in
    /// milliseconds. price is the cost of building this level, value the refund when sold.
    /// slowPercent is the enemy's speed percent while slowed (100 = no slow).
    /// </summary>
    [System.Serializable]
    public class Tower
    {
        public int id;
        public int level;
        public int price;
        public int value;
        public int damage;
        public int damageHellFire;
        public int damageBonusPercent;
        public int damageBonusPercentHellfire;
        public int reload;
        public int reloadHellFire;
        public int slowPercent;
        public int attackRangeMax;
        public int maxInteraction;
        public float attackRangeMin;
        public float bulletSpeed;
        public float bulletAoe;
        public float size;
        public float angularVelocity;
        public float timeBuild;
        public float hellFireTime;
        public float hellFireCoolDown;
        public bool isAirAttack;
        public bool isRoundAttack;
        public string name;
        public string description;
    }
}
