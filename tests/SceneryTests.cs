/*
 * Moves scene objects and waits, then checks the components that animate the scenery. These cover
 * camera follow, the sky's fixed world position, a cloud's Lerper, the gift pulse, the backdrop
 * material, and a particle scroller that wraps back.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    [Fact]
    public void TheSceneryMovesAsItsComponentsSay()
    {
        StartGame();
        Transform ball = Object.FindObjectOfType<BallPlayer>().transform;
        Transform camera = Camera.main.transform;
        Vector3 offset = camera.position - ball.position;
        ball.position += new Vector3(2, -2, 1);
        Wait(0.5f);
        // The camera has caught up to within 0.01 and keeps its starting offset from the ball.
        Assert.True(Vector3.Distance(ball.position + offset, camera.position) < 0.01f);

        Transform sky = Find("LevelContainer/Sky").transform;
        Vector3 skyPosition = sky.position;
        Find("LevelContainer").transform.position += new Vector3(-1, 1, 0);
        Wait(k_Frame);
        // The sky holds its world position while its parent moves.
        Assert.Equal(skyPosition, sky.position);

        Vector3 cloud = Find("Cloud").transform.position;
        Find("Cloud").GetComponent<Lerper>().Speed = 3;
        Wait(0.5f);
        Assert.NotEqual(cloud, Find("Cloud").transform.position);
        Assert.InRange(Find("Cloud").transform.position.x, -4.5f, -1.5f);

        float pulse = Find("Canvas/Gift/Pulse").transform.localScale.x;
        Assert.InRange(pulse, 1.01f, 1.25f);
        Material backdrop = Find("Backdrop").GetComponent<Renderer>().material;
        // 3000 is Unity's Transparent render queue.
        Assert.Equal(3000, backdrop.renderQueue);
        Assert.InRange(backdrop.GetColor("_TintColor").a, 30 / 255f, 0.99f);
        Assert.NotNull(GameObject.Find("Managers/SignIn"));
    }

    [Fact]
    public void AScrollerThatLeavesTheViewReturnsToItsStartRow()
    {
        StartGame();
        Transform scroller = Find("ParticlesManager/Particles0").transform;
        Vector3 start = scroller.position;
        Vector3 left = start;
        // Runs until z stops decreasing or 600 frames pass; left holds the last position before
        // the scroller jumped back.
        for (int i = 0; i < 600 && scroller.position.z <= left.z; i++)
        {
            left = scroller.position;
            Wait(k_Frame);
        }

        // It jumped only once it was well off the left of the view, and came back just behind its
        // start row at the same height.
        Assert.True(Camera.main.WorldToViewportPoint(left).x < -0.2f);
        Assert.InRange(scroller.position.z, start.z - 0.1f, start.z);
        Assert.Equal(start.y, scroller.position.y);
        Assert.InRange(scroller.position.x, -17, -12);
    }
}
