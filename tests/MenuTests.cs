/*
 * Walks the main menu, level select and garage, and checks the scene loaded, the recorded
 * addresses, the text drawn and the fields of gamecontrol.control. Every scenario starts from
 * Start, which resets the host, except where a test keeps clicking across scenes to see what
 * persists.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The main menu, level select, garage, payout and the one gamecontrol.</summary>
public class MenuTests
{
    [Fact]
    public void MainMenuButtonsLoadTheirScenesAndOpenTheirAddresses()
    {
        // Each button is clicked from a fresh start and must load its own scene index.
        foreach ((string button, int scene) in new[] { ("start", 3), ("inst", 2), ("garage", 1), ("freep", 12) })
        {
            Start();
            Click(button);
            Assert.Equal(scene, Application.loadedLevel);
        }
        Start();
        Click("moreb");
        Click("gplayButton");
        // The more-buttons path records two addresses in click order and stays in scene 0.
        Assert.Equal(new[] { "http://games.example/", "https://play.google.com/store/apps/details?id=YOUR_APP_ID" }, Host.Urls);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectSavesTheVehicleAndLoadsOnlyUnlockedLevels()
    {
        Start();
        gamecontrol.control.selected = 2;
        Click("start");
        // Opening level select stores the chosen vehicle under "selection".
        Assert.Equal(2, PlayerPrefs.GetInt("selection"));
        Click("moreg");
        Click("gplayButton");
        Assert.Equal(2, Host.Urls.Count);
        Assert.False(Shows("2"));
        // While level 2 is locked, its button is not drawn, and the locked button keeps scene 3.
        Click("locked");
        Assert.Equal(3, Application.loadedLevel);
        Click("back");
        Assert.Equal(0, Application.loadedLevel);

        // With level2 set to false, the button "2" is drawn and loads scene 5.
        gamecontrol.control.level2 = false;
        Click("start");
        Click("2");
        Assert.Equal(5, Application.loadedLevel);
        Start();
        Click("start");
        Host.Press(KeyCode.Escape, 1);
        Frames(2);
        Assert.Equal(0, Application.loadedLevel);
        Level("1");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void GarageBuysOnlyWithEnoughCashAndSelectsTheVehicle()
    {
        Start();
        Click("garage");
        Assert.True(Shows("Cash:$0"));
        Assert.True(Shows("CURRENT"));
        Click("selectionr");
        Assert.True(Shows("$125,000"));
        Click("BUY");
        Assert.True(gamecontrol.control.car2);
        // With no cash, BUY leaves car2 true and the cash shown at 0.
        Assert.True(Shows("Cash:$0"));

        Click("invis");
        Click("BUY");
        Assert.False(gamecontrol.control.car2);
        // After invis, BUY sets car2 false and shows 9,874,999. Adding back the 125,000 price
        // gives 9,999,999 as the cash before buying.
        Assert.True(Shows("Cash:$9874999"));
        Click("SELECT");
        Assert.Equal(1, PlayerPrefs.GetInt("selection"));
        Assert.True(Shows("CURRENT"));
        Click("selectionl");
        Assert.True(Shows("FREE"));
        Assert.Equal(0f, Get<Transform>("Main Camera").eulerAngles.y, 3);
        Click("selectionl");
        Assert.True(Shows("$500,000"));
        // Each step left turns the camera: from a yaw of 0 the next vehicle's price shows with a
        // yaw of 270.
        Assert.Equal(270f, Get<Transform>("Main Camera").eulerAngles.y, 3);
        Click("selectionl");
        Assert.True(Shows("$250,000"));
        Click("selectionr");
        Assert.True(Shows("$500,000"));
        Click("BACK");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PayoutPaysTheWonLevelOnceAndUnlocksTheNext()
    {
        Level("1");
        Frames(100);
        Assert.Equal(0, gamecontrol.control.cash);
        Click("GO!");
        Hit("crate1");
        Hit("shed1");
        Hit("shed1");
        Hit("shed1");
        Frames(20);
        // Twenty frames after the win, the 1000 payout is added, level3 turns true while level2
        // stays false, and no object named payout is left.
        Assert.Equal(1000, gamecontrol.control.cash);
        Assert.False(gamecontrol.control.level2);
        Assert.True(gamecontrol.control.level3);
        Assert.Null((object)GameObject.Find("payout"));

        Click("Menu");
        Click("start");
        Click("2");
        Frames(20);
        // Entering level 2 without winning it leaves the cash at 1000.
        Assert.Equal(1000, gamecontrol.control.cash);
    }

    [Fact]
    public void GamecontrolKeepsOneInstanceAcrossSceneLoads()
    {
        Start();
        gamecontrol first = gamecontrol.control;
        first.cash = 5;
        Click("garage");
        Click("BACK");
        Frames(1);
        // After the garage and BACK, the same instance remains, and exactly one active object
        // carries a gamecontrol, still holding cash 5.
        Assert.Same(first, gamecontrol.control);
        Assert.Single(Host.Active(), o => o.GetComponent<gamecontrol>());
        Assert.Equal(5, gamecontrol.control.cash);
    }
}
