/*
 * Checks data that must outlive a run. The kill count and a slot's unlocks are written, NewRun
 * restarts the program over the saved PlayerPrefs, and the next run must read them back. The tower
 * price table is also checked at and past its top level.
 */
using Data;
using Middle;
using Parameter;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tables and the saved progress, read again by a new run of the program.
    /// </summary>
    public class DataTests : GameTest
    {
        [Fact]
        public void TheKillCountIsReadByTheNextRun()
        {
            Singleton<GameServiceManager>.Instance.KillEnemyCount = 42;
            // The count is stored here because NewRun clears the static instance that holds the
            // 42.
            Singleton<GameServiceManager>.Instance.HandleKillEnemyCount();

            NewRun();

            Assert.Equal(42, Singleton<GameServiceManager>.Instance.KillEnemyCount);
        }

        [Fact]
        public void ANewSlotOpensTheStartAndASavedOneKeepsWhatWasBought()
        {
            ReadWriteData.Instance.ReadSlotData(0);
            Assert.True(Config.Instance.IsReadedSlotData);
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(0));
            Assert.Equal(MapStatus.Lock, UserData.Instance.GetMapStatus(19));
            Assert.True(UserData.Instance.GetTowerUnlockStatus(7));
            Assert.False(UserData.Instance.GetTowerUnlockStatus(8));
            // Unlocking tower 8 in slot 0 must be saved for the next run to see it.
            UserData.Instance.SetTowerLockStatus(8, true);

            NewRun();
            ReadWriteData.Instance.ReadSlotData(0);

            Assert.True(UserData.Instance.GetTowerUnlockStatus(8));
            Assert.False(UserData.Instance.GetTowerUnlockStatus(9));
            Assert.Equal(MapStatus.ZeroStar, UserData.Instance.GetMapStatus(0));
        }

        [Fact]
        public void APricePastTheTopLevelIsNegative()
        {
            // Levels are indexed from 0, so the top level is the count minus 1. One past it gives
            // a negative price rather than throwing.
            int top = TowerParameter.Instance.GetNumberOfLevel() - 1;
            Assert.True(TowerParameter.Instance.GetPrice(0, top) > 0);
            Assert.True(TowerParameter.Instance.GetPrice(0, top + 1) < 0);
        }
    }
}
