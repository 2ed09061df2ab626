/*
 * Checks that a Singleton built by hand in scene 0 writes first-launch defaults to the prefs file,
 * and that after an engine reset the same file gives back a changed balance and car 3's speed
 * level, while car 0 keeps its default.
 */
using UnityEngine;
using Xunit;

public class EngineTests : GameTest
{
    [Fact]
    public void SingletonWritesFirstLaunchDefaultsAndLoadsThemOnTheNextLaunch()
    {
        Engine.Reset();
        PlayerPrefs.FilePath = Prefs;
        Engine.RegisterScene(0, () =>
        {
            GameObject go = new GameObject("Singleton");
            go.AddComponent<AudioListener>();
            go.AddComponent<AudioSource>();
            go.AddComponent<Singleton>();
        });
        Engine.LoadScene(0);
        Assert.Equal(2500, PlayerPrefs.GetInt("PlayerCoinBalance"));
        Assert.Equal(1, PlayerPrefs.GetInt("isGameLaunchedFirstTime"));
        Assert.Equal(new[] { -1, 25000, 40000, 75000, 100000, 150000 }, PlayerPrefsX.GetIntArray("Cost"));
        Assert.Equal(new[] { 0, 1, 1, 0, 1, 1 }, PlayerPrefsX.GetIntArray("SpeedMaxLevel"));
        Singleton.SingletonRef.UpdateTotalCoinBalance(1234);
        Singleton.SingletonRef.SpeedMaxLevel_MemorySave(3, 4);

        Engine.Reset();
        // Setting FilePath drops the cached values, so this second launch reads what the first one
        // wrote to the file instead of reusing memory.
        PlayerPrefs.FilePath = Prefs;
        Engine.LoadScene(0);
        Assert.Equal(1234, Singleton.SingletonRef.GetTotalCoinBalance());
        Assert.Equal(4, CarProperties.CarValues[3].SpeedMaxLevel);
        Assert.Equal(0, CarProperties.CarValues[0].SpeedMaxLevel);
    }
}
