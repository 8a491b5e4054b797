using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithSeededHeaderAndMainMenu()
    {
        Open(Scenes.Menu);
        var gc = Find<GameController>();
        Assert.Equal("500", gc.cashTxt.text);
        Assert.Equal("20", gc.goldTxt.text);
        Assert.Equal("1", gc.lvlTxt.text);
        Assert.Equal(1f, gc.energyBar.fillAmount);
        Assert.Equal("0/100", gc.xpText.text);
        Assert.Equal(1f, GameObject.Find("MainMenu").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0f, GameObject.Find("GunStore").GetComponent<CanvasGroup>().alpha);
        Assert.True(Find<AllAds>().isBannerOnScreen());
    }
}
