using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void StartScreenShowsTheSavedLanguage()
    {
        Open("StartScreen");
        PlayerPrefs.SetInt("LanguageIteam", 2);
        Wait(0.1f);
        Assert.Equal("플레이", Text("PlayText"));
    }
}
