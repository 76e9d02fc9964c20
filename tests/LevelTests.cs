/*
 * Plays the timed, final and free-play levels, the menu crates and the splash, and checks what the
 * HUD draws through Shows. Along the way it checks the camera timers, the scene index in
 * Application.loadedLevel, the PlayerPrefs values and which objects still exist. Collisions come
 * from Host.Collide followed by a frame, and clicks run two frames so that a newly loaded scene
 * has drawn before the next check. Assert.True on a GameObject uses the stub's bool conversion,
 * which is false once the object is destroyed. Level 1 loads scene 4, level 2 loads 5, level 8
 * loads 11, free play 12, level select 3 and the menu 0.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The follow cameras with the level HUD, the destructibles and the splash.</summary>
public class LevelTests
{
    [Fact]
    public void TimedLevelStartsOnGoAndIsWonByDestroyingTheTarget()
    {
        Level("1");
        Assert.True(Shows("Level 1"));
        Assert.True(Shows("Current Vehicle: Buggy"));
        Assert.True(Shows("Destroy 2 objects within 60 seconds!"));
        Frames(50);
        // Fifty frames before GO! leave the countdown at 60, so the clock waits for the click.
        Assert.Equal(60f, Get<cameraController3>("Main Camera").myTimer);
        Click("GO!");
        Frames(49);
        // Of the 51 frames since the click (two in Click and 49 here), fifty tick 0.02 s each: 60
        // − 50 × 0.02 = 59.
        Assert.Equal(59f, Get<cameraController3>("Main Camera").myTimer, 2);
        Transform camera = Get<Transform>("Main Camera");
        Assert.Equal(-10f, camera.position.z, 1);
        // The camera sits at z = −10 and points at the Player to within a cosine of 0.999.
        Assert.True(Vector3.Dot(camera.rotation * Vector3.forward, (Get<Transform>("Player").position - camera.position).normalized) > 0.999f);

        Hit("crate1");
        Assert.True(Shows("Objects Destroyed: 1/2"));
        Hit("shed1");
        Hit("shed1");
        // The default vehicle is the buggy, and the shed needs three hits from it before the
        // second of two targets counts.
        Hit("shed1");
        Assert.True(Shows("Congratulations!"));
        Assert.True(Shows("You earn:1000"));
        Assert.Equal(1, PlayerPrefs.GetInt("payout"));
        Click("Menu");
        Assert.Equal(0, Application.loadedLevel);

        Level("1");
        Host.Press(KeyCode.Escape, 1);
        Frames(2);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CountdownRunningOutFailsTheLevelAndTryAgainReloadsIt()
    {
        Level("1");
        Click("GO!");
        Hit("crate1");
        // Click, Hit and 2900 frames add up to 2903 frames, or 58.06 s, so the level has not yet
        // failed. The next 100 frames bring it to about 60.06 s.
        Frames(2900);
        Assert.False(Shows("Unlucky!"));
        Frames(100);
        Assert.True(Shows("Unlucky!"));
        Assert.False(Shows("Congratulations!"));
        Click("Try again");
        Assert.Equal(4, Application.loadedLevel);
        // Try again reloads scene 4 fresh, with the counter at 0 and crate1 back in place.
        Assert.True(Shows("Objects Destroyed: 0/2"));
        Assert.True(GameObject.Find("crate1"));
    }

    [Fact]
    public void FinalLevelCountsUpAndEndsInLevelSelectOrTryAgain()
    {
        Start();
        gamecontrol.control.level8 = false;
        Click("start");
        Click("8");
        Assert.Equal(11, Application.loadedLevel);
        Assert.True(Shows("Destroy 9 objects within 60 seconds!"));
        // Without any GO! click, 3050 frames (61 s) let this level's upward count reach 60 and
        // stay there.
        Frames(3050);
        Assert.True(Shows("Unlucky!"));
        Assert.Equal(60f, Get<cameraController2>("Main Camera").myTimer, 1);
        Click("Try again");
        // Try again resets the upward count to 0.
        Assert.Equal(0f, Get<cameraController2>("Main Camera").myTimer, 1);

        GameObject.Find("Player").tag = "tractor";
        for (int i = 1; i <= 8; i++)
            Hit("crate" + i);
        Hit("shed1");
        Assert.True(Shows("Congratulations on completing the final level!"));
        Click("Level Select");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void FreePlayCountsWithoutLimitAndOffersItsButtons()
    {
        Start();
        Click("freep");
        Assert.True(Shows("Freeplay!"));
        Assert.True(Shows("Destroy as much as you like! No time limit."));
        Click("mgames");
        Click("gplayButton");
        // The two addresses must be recorded in the order of the two clicks.
        Assert.Equal(new[] { "http://games.example/", "https://play.google.com/store/apps/details?id=com.example.demolition" }, Host.Urls);
        Click("GO!");
        Assert.False(Shows("GO!"));
        Hit("crate1");
        // Free play shows the count without a total.
        Assert.True(Shows("Objects Destroyed: 1"));
        Click("Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void AVehicleHitExplodesTheCrateAndScoresOne()
    {
        Level("1");
        Click("GO!");
        Hit("crate1");
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Null((object)GameObject.Find("crate1"));
        // The explosion effect is spawned through Instantiate, whose stub names the copy with
        // "(Clone)".
        Assert.True(GameObject.Find("Boom(Clone)"));
        GameObject[] pieces = Host.Active().Where(o => o.name == "crate1_piece").ToArray();
        Assert.True(pieces.Length > 1);
        // Pieces take the "Untagged" tag, not the crate's tag.
        Assert.All(pieces, p => Assert.Equal("Untagged", p.tag));
    }

    [Fact]
    public void ShedNeedsMoreHitsFromLighterVehicles()
    {
        // Each pass restarts level 1, so the score and the shed are fresh. The score must stay 0
        // until the last hit of each vehicle's count.
        foreach ((string vehicle, int hits) in new[] { ("tractor", 1), ("garbage", 1), ("buggy", 3), ("banger", 6) })
        {
            Level("1");
            GameObject.Find("Player").tag = vehicle;
            for (int i = 1; i < hits; i++)
                Hit("shed1");
            Assert.Equal(0, PlayerPrefs.GetInt("score"));
            Hit("shed1");
            Assert.Equal(1, PlayerPrefs.GetInt("score"));
            Assert.Null((object)GameObject.Find("shed1"));
        }
    }

    [Fact]
    public void AMenucubeHitExplodesWithoutScoring()
    {
        Start();
        Host.Collide(GameObject.Find("menucube"), GameObject.Find("crate"), 10);
        Host.Frame();
        // A menucube destroys the crate but is not destroyed itself, and nothing is scored.
        Assert.Null((object)GameObject.Find("crate"));
        Assert.True(GameObject.Find("menucube"));
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
    }

    [Fact]
    public void ExplodeBreaksOnlyTaggedObjectsWithinRadiusIntoOutwardPieces()
    {
        Start();
        gamecontrol.control.level2 = false;
        Click("start");
        Click("2");
        ExploderObject exploder = Get<ExploderObject>("Exploder");
        exploder.transform.position = new Vector3(25, 0.5f, 20);
        exploder.Radius = 33;
        exploder.Explode();
        Assert.Null((object)GameObject.Find("crate1"));
        Assert.Null((object)GameObject.Find("crate2"));
        // With radius 33 around (25, 0.5, 20), both crates break, while shed1 and the Player
        // remain.
        Assert.True(GameObject.Find("shed1"));
        Assert.True(GameObject.Find("Player"));
        GameObject[] pieces = Host.Active().Where(o => o.name == "crate1_piece").ToArray();
        // Together the pieces hold 36 vertices, which is twelve triangles of three.
        Assert.Equal(36, pieces.Sum(p => p.GetComponent<MeshFilter>().mesh.vertexCount));
        foreach (GameObject piece in pieces)
        {
            Vector3[] corners = piece.GetComponent<MeshFilter>().mesh.vertices;
            Vector3 middle = piece.transform.TransformPoint(corners.Aggregate(Vector3.zero, (a, b) => a + b) / corners.Length);
            Assert.True(Vector3.Dot(piece.GetComponent<Rigidbody>().velocity, middle - exploder.transform.position) > 0);
            // Every triangle of a piece lies on the same side of each plane through the centroid.
            for (int t = 0; t < corners.Length; t += 3)
            {
                Vector3 c = (corners[t] + corners[t + 1] + corners[t + 2]) / 3;
                Vector3 first = (corners[0] + corners[1] + corners[2]) / 3;
                // A triangle's corner is compared by the signs of its local coordinates, so each
                // piece must stay in the octant of its first triangle.
                Assert.Equal((c.x < 0, c.y < 0, c.z < 0), (first.x < 0, first.y < 0, first.z < 0));
            }
        }
    }

    [Fact]
    public void SplashLoadsTheGarageAfterFiveSeconds()
    {
        Start();
        Click("inst");
        Frames(240);
        // Click and 240 frames are 242 frames, or 4.84 s, so the splash is still showing. Fifteen
        // more frames reach 5.14 s, and the garage has loaded.
        Assert.Equal(2, Application.loadedLevel);
        Frames(15);
        Assert.Equal(1, Application.loadedLevel);
    }
}
