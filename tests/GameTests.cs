/*
 * Plays the game as the example host builds it. The constructor restarts at Title; tests then
 * either load a level directly or feed Play.command strings, and inspect objects by name. all
 * returns objects in creation order, so indexes follow the builder's loops: invader 0 is the one
 * at x -2. Loading a level clears the previous objects, so references from an earlier level go
 * stale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, played through the levels as the example host builds them and its commands.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Input is static, and BareObjectTests can leave Fire held, so it is released before Title
        // loads.
        Input.setButton("Fire", false);
        Play.start();
    }

    private static void play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Play.command(command);
        }
    }

    private static GameObject[] all(string name)
    {
        return Engine.m_objects.Where(gameObject => gameObject.name == name).ToArray();
    }

    private static string level()
    {
        return Application.loadedLevelName;
    }

    [Fact]
    public void titleIgnoresFireAtFirstThenStartsTheGame()
    {
        // A fire after 0.1 s (6 frames) is ignored; one after a further 0.3 s moves on. The switch
        // takes effect once the frame that asked for it ends.
        play("wait 0.1", "fire");
        Assert.Equal("Title", level());
        play("wait 0.3", "fire");
        Assert.Equal("GameScreen", level());
    }

    [Fact]
    public void resultsIgnoresFireAtFirstThenGoesToTitleAndANewGameAtZero()
    {
        // Loading outside a frame is immediate, so the score set here carries into Results. The
        // new game checks that the label starts again at "0".
        Application.LoadLevel("GameScreen");
        ScoreMonitorScript.m_instance.addScore(100);
        Application.LoadLevel("Results");
        play("wait 0.1", "fire");
        Assert.Equal("Results", level());
        play("wait 0.3", "fire");
        Assert.Equal("Title", level());
        play("wait 0.4", "fire");
        Assert.Equal("GameScreen", level());
        Assert.Equal("0", all("Score")[0].GetComponent<UILabel>().text);
    }

    [Fact]
    public void shipMovesAtItsSpeedAndStopsAtTheEdges()
    {
        Application.LoadLevel("GameScreen");
        Transform ship = all("Player")[0].transform;
        // At speed 5, 30 frames move 2.5. A further second would reach 7.5 but stops at 4, and two
        // seconds left would reach -6 but stop at -4.
        play("right 0.5");
        Assert.Equal(2.5f, ship.position.x, 0.01f);
        play("right 1");
        Assert.Equal(4f, ship.position.x);
        play("left 2");
        Assert.Equal(-4f, ship.position.x);
    }

    [Fact]
    public void playerBulletFliesOneAtATime()
    {
        Application.LoadLevel("GameScreen");
        // The ship is at -4, so the bullet must start at the ship's x. The second fire only moves
        // it two more frames at 10/60 each, to 30/60, instead of restarting it.
        play("left 1");
        GameObject bullet = all("PlayerBullet")[0];
        play("fire");
        Assert.True(bullet.activeSelf);
        Assert.Equal(-4f, bullet.transform.position.x);
        Assert.Equal(-4f + 10f / 60f, bullet.transform.position.y, 0.01f);
        play("fire");
        Assert.Equal(-4f + 30f / 60f, bullet.transform.position.y, 0.01f);
        play("wait 1");
        Assert.False(bullet.activeSelf);
        play("fire");
        Assert.Equal(-4f + 10f / 60f, bullet.transform.position.y, 0.01f);
    }

    [Fact]
    public void bulletThatMeetsAnInvaderHidesBothAndScores()
    {
        Application.LoadLevel("GameScreen");
        // The ship at x 0 fires straight up at the middle invader; the hit hides both and scores
        // 100.
        play("wait 0.1", "fire", "wait 1");
        Assert.Equal(4, all("Invader").Count(invader => invader.activeSelf));
        Assert.False(all("PlayerBullet")[0].activeSelf);
        Assert.Equal("100", all("Score")[0].GetComponent<UILabel>().text);
    }

    [Fact]
    public void waveMovesAsOneAndTurnsAtTheEdge()
    {
        Application.LoadLevel("GameScreen");
        GameObject[] invaders = all("Invader");
        play("wait 1");
        for (int i = 0; i < invaders.Length; i++)
        {
            Assert.Equal(i - 2 + 1f, invaders[i].transform.position.x, 0.05f);
        }
        // The last invader passes 4 at 2 s, and the wave comes back as far by 3 s.
        play("wait 2");
        for (int i = 0; i < invaders.Length; i++)
        {
            Assert.Equal(i - 2 + 1f, invaders[i].transform.position.x, 0.1f);
        }
    }

    [Fact]
    public void invaderBulletsComeFromThePoolAndGoBack()
    {
        Application.LoadLevel("GameScreen");
        InvadenerBulletManagerScript pool = all("InvaderBullets")[0].GetComponent<InvadenerBulletManagerScript>();
        InvadenerScript firstInvader = all("Invader")[0].GetComponent<InvadenerScript>();
        // Moving left to -4 keeps the ship out of this bullet's path, so the level is still
        // GameScreen after it falls.
        play("left 1", "wait 1.1");
        InvadenerBulletScript bullet = Assert.Single(pool.m_usedBulletScriptList);
        // Asked for at 2 s, when the wave's offset of 2 put the first invader at 0.
        Assert.Equal(0f, bullet.transform.position.x, 0.05f);
        Assert.InRange(bullet.transform.position.y, 2f, 3f);
        play("wait 2.5");
        Assert.False(bullet.gameObject.activeSelf);
        Assert.Contains(bullet, pool.m_freeBulletScriptList);
        Assert.Equal("GameScreen", level());
        // Spawning beyond the free list is also checked: after two spawns empty it, a third still
        // leaves three bullets in use.
        pool.spawnBullet(firstInvader);
        pool.spawnBullet(firstInvader);
        Assert.Empty(pool.m_freeBulletScriptList);
        pool.spawnBullet(firstInvader);
        Assert.Equal(3, pool.m_usedBulletScriptList.Count);
    }

    [Fact]
    public void invaderBulletThatMeetsTheShipEndsTheGame()
    {
        Application.LoadLevel("GameScreen");
        // The ship stays at x 0 under the wave. An invader bullet reaches it between 3.5 and 4 s,
        // and Results loads at the end of that frame.
        play("wait 3.5");
        Assert.Equal("GameScreen", level());
        play("wait 0.5");
        Assert.Equal("Results", level());
    }

    [Fact]
    public void hittingEveryInvaderEndsTheGame()
    {
        Application.LoadLevel("GameScreen");
        InvadenerScript[] invaders = all("Invader").Select(invader => invader.GetComponent<InvadenerScript>()).ToArray();
        play("wait 0.1");
        // Four invaders are hit by calling them directly rather than by bullets, leaving the last
        // one, at index 4, in play.
        for (int i = 0; i < invaders.Length - 1; i++)
        {
            invaders[i].notifyBulletCollision();
        }
        play("wait 0.1");
        Assert.Equal("GameScreen", level());
        // The wave fires from the invader still in play, at 4 by 2 s, not from a hit one.
        play("wait 2");
        Assert.Equal(4f, all("InvaderBullet").Single(bullet => bullet.activeSelf).transform.position.x, 0.1f);
        // Hitting the last invader ends the game within 0.1 s.
        invaders[invaders.Length - 1].notifyBulletCollision();
        play("wait 0.1");
        Assert.Equal("Results", level());
    }
}
