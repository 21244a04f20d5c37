using UnityEngine;
using Xunit;

public class MissingClassesTests
{
    [Fact]
    public void LocalizeGivesTheCurrentTextAndAMissingKeyAsItIs()
    {
        Host.Launch();
        Assert.Equal("Day", LocalizationManager.Localize("[DAY]"));
        Assert.Equal("[NO_SUCH_KEY]", LocalizationManager.Localize("[NO_SUCH_KEY]"));
    }

    [Fact]
    public void SoundPlaysOnlyWhileEnabled()
    {
        Host.Launch();
        var effects = Host.Get<SoundManager>("SoundManager").effectsSource;
        SoundManager._soundManager.Hit();
        Assert.Equal("Hit", effects.lastPlayed.name);
        God._god.soundEnable = false;
        SoundManager._soundManager.PlayPop();
        SoundManager._soundManager.PlayMusic(1);
        Assert.Equal("Hit", effects.lastPlayed.name);
        Assert.Null(SoundManager._soundManager.musicSource.lastPlayed);
    }

    [Fact]
    public void ABombReachesTheBombBranchAndKills()
    {
        Host.Launch();
        God._god.timesPlayed = 1;
        Host.Run("tap InGameSceneManager ClickStart", "wait 1");
        var bomb = PlayerLoop.Find("Bomb0").GetComponent<Bomb>();
        var character = Character._character.transform.position;
        bomb.SetPosition(new Vector3(0, character.y - 3, character.z), 1);
        bomb.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Host.Run("tap Character Dash", "wait 0.3");
        Assert.False(Character._character.alive);
        Assert.Equal(1, God._god.bombsExploded);
        Assert.False(bomb.gameObject.activeSelf);
    }

    [Fact]
    public void TheDuckCountsKicksAndHidesWhenItsTimeRunsOut()
    {
        Host.Launch();
        God._god.timesPlayed = 1;
        Host.Run("tap InGameSceneManager ClickStart", "wait 1");
        var duck = PlayerLoop.Find("Duck");
        duck.GetComponent<Duck>().SetPosition();
        Assert.True(duck.activeSelf);
        Assert.True(duck.transform.position.y < Character._character.transform.position.y);
        Host.Run("tap Character Dash", "wait 0.5");
        Assert.Equal(1, God._god.duks);
        Host.Run("wait 10");
        Assert.True(duck.activeSelf);
        Host.Run("wait 4.2");
        Assert.False(duck.activeSelf);
    }
}
