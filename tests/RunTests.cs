/*
 * Plays runs through the PlatformManager stream and BallPlayer and checks hops, scoring, side
 * moves, ramps, dealing, deaths and diamonds. Helpers clear the dealt spawns, place chosen ones by
 * hand, deal platforms as the stream would, and record the ball's position each time
 * SignalProvider.OnScoreUpdate fires. Expected positions move one step per hop: the first landing
 * is at (1, -0.5, 0), and each later one adds 1 to x and takes 1 from y.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    private static BallPlayer ball
    {
        // Looked up on every read, so after a death it returns the run's new ball rather than the
        // destroyed one.
        get { return Object.FindObjectOfType<BallPlayer>(); }
    }

    private static PlatformManager platforms
    {
        get { return PlatformManager.Instance; }
    }

    private static string text(string i_Path)
    {
        return Find(i_Path).GetComponent<Text>().text;
    }

    /// <summary>Deals a spawn from its pool onto the middle lane of a platform.</summary>
    private static T place<T>(List<Spawn> i_Pool, int i_Platform) where T : Spawn
    {
        // Taking the spawn out of its pool keeps the stream from dealing the same object
        // elsewhere; the cast throws if the pool holds another type.
        Spawn spawn = i_Pool[0];
        i_Pool.RemoveAt(0);
        spawn.SpawnProperties = eSpawnProperties.Centered;
        platforms.Spawn(spawn, platforms.Platforms[i_Platform]);
        return (T)spawn;
    }

    private static void clearSpawns()
    {
        foreach (Spawn spawn in Object.FindObjectsOfType<Spawn>())
        {
            // Only active spawns are found; turning them off lets a test start with nothing on the
            // track but what it places.
            spawn.gameObject.SetActive(false);
        }
    }

    /// <summary>Runs frames and returns where the ball was at each landing, when the score counts it.</summary>
    private static List<Vector3> landings(float i_Seconds)
    {
        List<Vector3> landed = new List<Vector3>();
        // The handler adds to this call's list, and it is removed after the wait so later calls
        // don't record twice.
        System.Action record = () => landed.Add(ball.transform.localPosition);
        SignalProvider.OnScoreUpdate += record;
        Wait(i_Seconds);
        SignalProvider.OnScoreUpdate -= record;
        return landed;
    }

    [Fact]
    public void ATapHopsTheBallOneStepPerHopAndTheScoreFollows()
    {
        StartGame();
        clearSpawns();
        Data.HighScore = 1;
        CaptureLog();

        Tap();
        Assert.Equal(new[] { new Vector3(1, -0.5f, 0) }, landings(0.45f));
        Assert.Equal("1", text("Canvas/Score/ScoreText"));
        // A score of 1 only equals the stored high score of 1, so no new-high-score badge shows
        // yet.
        Assert.Null(GameObject.Find("Canvas/Score/NewHighScore"));

        Assert.Equal(new[] { new Vector3(2, -1.5f, 0), new Vector3(3, -2.5f, 0) }, landings(0.8f));
        Assert.Equal("3", text("Canvas/Score/ScoreText"));
        Assert.Equal("3", text("Canvas/HighScore/HighScoreText"));
        Assert.NotNull(GameObject.Find("Canvas/Score/NewHighScore"));
        // Scores 2 and 3 both pass the old high score, yet the high-score sound is logged only
        // once.
        Assert.Single(Log.Split('\n'), line => line.Contains("HighscoreSound"));
    }

    [Fact]
    public void SideMovesArePlayedBeforeTheNextHopAndAThirdInOneHopIsDropped()
    {
        StartGame();
        clearSpawns();
        Tap();
        Swipe(300, 700, 600, 900);
        Swipe(300, 700, 600, 900);
        Swipe(300, 700, 600, 900);

        List<Vector3> landed = landings(1.6f);
        Assert.Equal(new Vector3(1, -0.5f, 0), landed[0]);
        // A z of 2 at the second landing means two side moves of one step each were played and the
        // third was dropped.
        Assert.Equal(new Vector3(2, -1.5f, 2), landed[1]);
    }

    [Fact]
    public void ARampDoublesTheNextHopInSlowMotion()
    {
        StartFromLoader();
        clearSpawns();
        place<Ramp>(platforms.RampList, 1);
        Tap();

        float slowest = 1;
        List<Vector3> landed = new List<Vector3>();
        // Sampled one frame at a time so the lowest Time.timeScale during the ramp hop is seen.
        for (int i = 0; i < 120; i++)
        {
            landed.AddRange(landings(k_Frame));
            slowest = Mathf.Min(slowest, Time.timeScale);
        }

        // The second landing skips x = 2 and y = -1.5, so the ramp turned one hop into two steps.
        Assert.Equal(new[] { new Vector3(1, -0.5f, 0), new Vector3(3, -2.5f, 0) }, landed.Take(2));
        Assert.True(slowest < 0.6f);
        Wait(0.5f);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>With nothing left to deal, the ball lives on.</summary>
    [Fact]
    public void TheBallKeepsHoppingOnTheMovingStream()
    {
        StartFromLoader();
        clearSpawns();
        // With these pools empty, later deals can draw no spikes, spike rows, moving spikes or
        // ramps.
        foreach (List<Spawn> pool in new[] { platforms.SpikeList, platforms.SpikeRowList, platforms.MovingSpikeList, platforms.RampList })
        {
            pool.Clear();
        }

        BallPlayer first = ball;
        Tap();
        Swipe(600, 900, 300, 700);
        Wait(5.0f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.NotNull would not
        // notice; the same form is used wherever a ball's death is checked.
        Assert.True(first != null);
        Assert.Equal(0, Data.TotalAttemts);
        Assert.True(Data.Score >= 10);
    }

    [Fact]
    public void TheStreamRecyclesTheFrontPlatformToTheBack()
    {
        StartGame();
        Platform first = platforms.Platforms[0];
        Platform last = platforms.Platforms[Scenes.k_PlatformCount - 1];
        Tap();
        Swipe(600, 900, 300, 700);
        Wait(1.2f);

        // Each drop sends the front platform to the back of the order: two drops by now.
        Assert.Equal(platforms.Platforms.Skip(2).Concat(platforms.Platforms.Take(2)), platforms.PlatformsOrder);
        // The recycled platform sits one hop step, (1, -1, 0), beyond the platform that was last.
        Assert.Equal(last.transform.localPosition + new Vector3(1, -1, 0), first.transform.localPosition);
        Assert.Same(platforms.Platforms[5], platforms.GetNextPlatform(first));
        Assert.Same(platforms.Platforms[3], platforms.GetNextPlatform(null));
    }

    /// <summary>Deals onto the platforms in turn, as the stream does, at the given score.</summary>
    private static List<List<Spawn>> deal(int i_Score, int i_Count)
    {
        Data.Score = i_Score;
        List<List<Spawn>> dealt = new List<List<Spawn>>();
        for (int i = 0; i < i_Count; i++)
        {
            Platform platform = platforms.Platforms[i % Scenes.k_PlatformCount];
            platforms.OnPlatformReposition(platform);
            // ToList copies the spawns now, because the loop deals onto the same platform again
            // every Scenes.k_PlatformCount steps.
            dealt.Add(platform.Spawns.ToList());
        }

        return dealt;
    }

    [Fact]
    public void TheDealFollowsTheScore()
    {
        StartGame();
        List<List<Spawn>> easy = deal(0, 200);
        Assert.All(easy.SelectMany(spawns => spawns), spawn => Assert.True(spawn is Spike || spawn is Diamond));
        Assert.All(easy, spawns => Assert.True(spawns.Count <= 1));

        List<List<Spawn>> ramps = deal(platforms.Level1, 200);
        int rampCount = 0;
        // Stopping two short keeps ramps[i + 2] in range; each ramp must be followed by a lone
        // centred SpikeRow at z 0 and then an empty platform.
        for (int i = 0; i < ramps.Count - 2; i++)
        {
            if (ramps[i].Any(spawn => spawn is Ramp))
            {
                rampCount++;
                Spawn row = Assert.Single(ramps[i + 1]);
                Assert.IsType<SpikeRow>(row);
                Assert.Equal(eSpawnProperties.Centered, row.SpawnProperties);
                Assert.Equal(0, row.transform.localPosition.z);
                Assert.Empty(ramps[i + 2]);
            }
        }

        Assert.True(rampCount > 0);
        Assert.DoesNotContain(ramps.SelectMany(spawns => spawns), spawn => spawn is MovingSpike);

        List<List<Spawn>> hard = deal(platforms.Level3, 300);
        Assert.Contains(hard, spawns => spawns.Count == 2);
        Assert.Contains(hard.SelectMany(spawns => spawns), spawn => spawn is MovingSpike);
        // Spawns with PlaceWholeLine only appear alone on a platform.
        Assert.All(hard.Where(spawns => spawns.Count > 1), spawns => Assert.DoesNotContain(spawns, spawn => spawn.PlaceWholeLine));
    }

    [Fact]
    public void ASpikeKillsTheBallAndANewRunBeginsWithTheAttemptSaved()
    {
        StartGame();
        clearSpawns();
        Data.HighScore = 5;
        place<Spike>(platforms.SpikeList, 2);
        BallPlayer killed = ball;

        Tap();
        Wait(0.95f);
        // At 0.95 s the ball has reached the spike on platform 2: shrunk to nothing, exploding,
        // not colliding, with the attempt not yet counted.
        Assert.Equal(Vector3.zero, killed.transform.localScale);
        Assert.True(killed.Explosion.gameObject.activeSelf);
        Assert.False(killed.BoxCollider.enabled);
        Assert.Equal(0, Data.TotalAttemts);

        Wait(0.6f);
        Assert.True(killed == null);
        Assert.Equal(1, Data.TotalAttemts);
        // The attempt count is saved to PlayerPrefs under GameData as JSON, with the key spelled
        // as the field is.
        Assert.Contains("\"TotalAttemts\":1", PlayerPrefs.GetString("GameData"));
        Assert.Equal("0", text("Canvas/Score/ScoreText"));
        Assert.Equal("5", text("Canvas/HighScore/HighScoreText"));
        // The score starts over for the new run while the stored high score of 5 stays.
        Assert.Equal(Vector3.one, ball.transform.localScale);
    }

    [Fact]
    public void ResetPlayerUndoesAKill()
    {
        StartGame();
        ball.KillPlayer();
        Wait(0.2f);
        ball.ResetPlayer();
        Assert.Equal(Vector3.one, ball.transform.localScale);
        Assert.True(ball.BoxCollider.enabled);
        Assert.False(ball.Explosion.gameObject.activeSelf);

        // A null Explosion must not stop the kill and the reset from going through.
        ball.Explosion = null;
        ball.KillPlayer();
        ball.ResetPlayer();
        Assert.True(ball.BoxCollider.enabled);
    }

    [Fact]
    public void FallingWithADroppedPlatformEndsTheRun()
    {
        StartGame();
        BallPlayer first = ball;
        Swipe(600, 900, 300, 700);
        Wait(1.0f);
        Assert.True(first == null);
        Assert.Equal(1, Data.TotalAttemts);
    }

    [Fact]
    public void ADiamondCountsOnceAndComesBackWholeFromThePool()
    {
        StartGame();
        clearSpawns();
        Diamond diamond = place<Diamond>(platforms.DiamondList, 1);

        Tap();
        Wait(0.45f);
        Assert.Equal("1", text("Canvas/Diamonds/DiamondsText"));
        Assert.False(diamond.Container.activeSelf);
        Assert.True(diamond.Explosion.gameObject.activeSelf);

        // The ball coming back onto it finds it already taken.
        DG.Tweening.DOTween.Kill(ball.transform);
        ball.transform.position = diamond.transform.position;
        Wait(k_Frame);
        Assert.Equal(1, Data.Diamonds);

        // Repositioning the platform returns the diamond to its pool, restored for the next deal.
        platforms.OnPlatformReposition(platforms.Platforms[1]);
        Assert.Contains(diamond, platforms.DiamondList);
        Assert.True(diamond.Container.activeSelf && diamond.BoxCollider.enabled);
        Assert.False(diamond.Explosion.gameObject.activeSelf);
    }
}
