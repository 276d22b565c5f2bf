using LS;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshStartReachesThePlayableGameScene()
    {
        Play.Fresh();
        Assert.Equal("0", Play.Text("LSUIManager/Coin"));
        Assert.Equal("0", Play.Text("LSUIManager/diamonds"));
        Assert.Equal("0/8", Play.Text("LSUIManager/VillainCounterText"));
        Assert.StartsWith("HP ", Play.Text("LSUIManager/villainHpText"));
        Assert.Contains("RG Data Feched Success.", Play.Log.ToString());
    }

    [Fact]
    public void SecondStartSkipsAcceptanceAndLoadsTheSave()
    {
        Play.Fresh();
        LSConfig.TOTAL_COINS = 1234;
        GameManager.ReloadData();
        Play.Do("quit");
        Play.Restart();
        Assert.Equal("1.23K", Play.Text("LSUIManager/Coin"));
    }
}
