/*
 * Holds per-battle state in a lazily created singleton shared by gameplay code: money, player
 * health, wave progress, pause and buying flags, active enemy and tower lists, and the enemy
 * schedule for every wave. SetEnemyData builds the schedule, GetListEnemyWithWave reads it, and
 * ResetGameData clears most of it between battles. Setting Speed also sets Unity's global time
 * scale.
 */
using Gameplay;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
/// <summary>
/// One scheduled spawn: delay in milliseconds after the wave starts (SpawnEnemy divides it by
/// 1000), enemy id and gate.
/// </summary>
public struct EnemyData
{
    public int time;
    public int id;
    public int gate;

    public EnemyData(int time, int id, int gate)
    {
        this.time = time;
        this.id = id;
        this.gate = gate;
    }
}

public class GameData
{
    public bool isRestart = false;

    private float speed;
    
    private int money;
    private int currentHealth;

    private static GameData instance;

    public bool isGameStarted = false;

    public int WeaponId { get; set; }
    public int MapID { get; set; }
    public BattleLevel BattleLevel { get; set; }
    public bool IsGameOver { get; set; }
    public int Money
    {
        get
        {
            return this.money;
        }
        set
        {
            this.money = value;
        }
    }
    public int CurrentHealth
    {
        get
        {
            return this.currentHealth;
        }
        set
        {
            this.currentHealth = value;
        }
    }
    public int TotalHealth
    {
        get
        {
            return this.totalHealth;
        }
        set
        {
            this.totalHealth = value;
        }
    }
    public bool IsPause { get; set; }
    public int TotalWave { get; set; }

    public int CurrentWave { get; set; }
    public bool IsBuying { get; set; }
    public bool IsMovingSpecialWeapon { get; set; }

    private int totalHealth;

    /// <summary>
    /// Outer index is the wave; inner index is the order within that wave.
    /// </summary>
    private List<List<EnemyData>> listAllEnemyWave = new List<List<EnemyData>>();

    public int NumberOfLine { get; set; }

    public bool IsLastEnemy { get; set; }

    public int DeltaTimeWave { get; set; }

    /// <summary>
    /// Enemies currently on the field; EnemyController adds itself in StartRun and removes itself
    /// on death or at the path end.
    /// </summary>
    public List<EnemyController> listActiveEnemy = new List<EnemyController>();
    public List<TowerController> listActiveTower = new List<TowerController>();

    public int PercentAirCraft { get; set; }

    public bool IsVictory { get; set; }

    public List<int> towerIdsSelected = new List<int>();

    public float Speed
    {
        get { return this.speed; }
        set
        {
            this.speed = value;
            // Everything driven by scaled time speeds up or slows down with this value.
            Time.timeScale = value;
        }
    }

    public static GameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameData();
            }
            return instance;
        }
    }

    public GameData()
    {
        ResetGameData();
    }

    /// <summary>
    /// WeaponId, MapID, BattleLevel, TotalHealth, Speed, DeltaTimeWave, IsVictory,
    /// IsMovingSpecialWeapon, isRestart and towerIdsSelected are left unchanged.
    /// </summary>
    public void ResetGameData()
    {
        IsGameOver = false;
        this.isGameStarted = false;
        Money = 0;

        CurrentHealth = 0;

        IsPause = false;
        TotalWave = 0;
        CurrentWave = 0;
        IsBuying = false;
        NumberOfLine = 0;
        IsLastEnemy = false;
        
        PercentAirCraft = 0;
        listAllEnemyWave.Clear();
        listActiveEnemy.Clear();
        listActiveTower.Clear();
    }

    /// <summary>
    /// Entries must arrive in order, since List.Insert throws past the current count. A new wave
    /// must be exactly the next index with no 0, and each later no can be at most the wave's
    /// current length. TotalWave becomes wave + 1 on every call.
    /// </summary>
    public void SetEnemyData(int wave, int no, int time, int id, int gate)
    {
        EnemyData enemyData = new EnemyData(time, id, gate);

        if (wave >= listAllEnemyWave.Count)
        {
            List<EnemyData> list = new List<EnemyData>();
            list.Insert(no, enemyData);
            listAllEnemyWave.Insert(wave, list);
        }
        else
        {
            List<EnemyData> list = listAllEnemyWave[wave];
            list.Insert(no, enemyData);
        }

        TotalWave = wave + 1;
    }

    /// <summary>
    /// Returns null for a wave past the end of the schedule.
    /// </summary>
    public List<EnemyData> GetListEnemyWithWave(int wave)
    {
        if (wave >= listAllEnemyWave.Count)
        {
            return null;
        }

        return listAllEnemyWave[wave];
    }
 }
}
