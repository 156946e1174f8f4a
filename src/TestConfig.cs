/*
 * Holds test switches in a plain singleton: unlocking maps, towers and weapons, UI testing, and
 * wave sizes. TestConfigMono copies its Inspector-set fields into that singleton on Awake, so
 * other code can read them without a scene reference.
 */
using UnityEngine;

public class TestConfig : Singleton<TestConfig>
{

    public bool UnlockAllMaps
    {
        get;
        set;
    }

    public bool UnlockAllTowers
    {
        get;
        set;
    }

    public bool UnlockAllWeapons
    {
        get;
        set;
    }

    public bool UiTest
    {
        get;
        set;
    }

    public int NumberWave
    {
        get;
        set;
    }

    public int NumberEnemyOneWave
    {
        get;
        set;
    }

    public bool CustomEnemyWave
    {
        get;
        set;
    }
}

public class TestConfigMono : SingletonMonoBehaviour<TestConfigMono>
{
    [SerializeField] bool uiTest;
    [SerializeField] bool unlockAllMaps;
    [SerializeField] bool unlockAllTowers;
    [SerializeField] bool unlockAllWeapons;
    [SerializeField] int numberWave;
    [SerializeField] int numberEnemyOneWave;
    [SerializeField] bool customEnemyWave;

    /// <summary>
    /// Values written to TestConfig before this Awake runs are overwritten. If no TestConfigMono
    /// wakes, the properties keep their defaults of false and zero.
    /// </summary>
    public void Awake()
    {
        TestConfig.Instance.UnlockAllMaps = unlockAllMaps;
        TestConfig.Instance.UnlockAllTowers = unlockAllTowers;
        TestConfig.Instance.UnlockAllWeapons = unlockAllWeapons;
        TestConfig.Instance.UiTest = uiTest;
        TestConfig.Instance.NumberWave = numberWave;
        TestConfig.Instance.NumberEnemyOneWave = numberEnemyOneWave;
        TestConfig.Instance.CustomEnemyWave = customEnemyWave;
    }
}
