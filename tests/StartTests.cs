/*
 * Checks that booting from the start scene shows the ad, loads 21 non-null map prefabs, signs in
 * to Play Games as the active platform and opens the menu at mode 1's page.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsAdLoadsPrefabsSignsInAndOpensMenu()
    {
        Play.Boot();
        Assert.True(_CIGM._Plugins.adVisible);
        Assert.Equal(21, _CIGM.MAPS.Count);
        Assert.All(_CIGM.MAPS.Values, Assert.NotNull);
        Assert.True(Social.localUser.authenticated);
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        Assert.Equal("menu", Engine.scene);
        Assert.Equal("HORIZON MODE", Play.Text("24 ModeName"));
    }
}
