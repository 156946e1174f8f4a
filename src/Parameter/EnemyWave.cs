namespace Parameter
{
    /// <summary>
    /// One spawn of a map's wave: no counts from 0 within the wave, time is the delay in ms from
    /// the wave start, id the enemy and gate the entrance.
    /// </summary>
    public class EnemyWave
    {
        public int wave;
        public int no;
        public int time;
        public int id;
        public int gate;
    }
}
