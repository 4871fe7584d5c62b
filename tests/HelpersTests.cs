/*
 * Builds small scenes outside the game's own and checks helper components in them. Build registers
 * a builder under the scene name "T" and loads it through GameTest.Load, which also runs one
 * frame. Make creates a named object with the given components at (x, y, 0). The tests then press
 * keys, raise input signals or run frames, and read positions, velocities, materials and the
 * captured log.
 */
using System;
using DG.Tweening;
using MeshManipulation;
using Online;
using UnityEngine;
using Xunit;

public class HelpersTests : GameTest
{
    internal static void Build(Action i_Builder)
    {
        UnityPlayer.RegisterScene("T", i_Builder);
        Load("T");
    }

    internal static GameObject Make(string i_Name, float i_X, float i_Y, params Type[] i_Types)
    {
        GameObject made = new GameObject(i_Name, i_Types);
        made.transform.position = new Vector3(i_X, i_Y, 0);
        return made;
    }

    [Fact]
    public void PhysicsHelpersPullPushEnterJumpMoveAndReadBounds()
    {
        Rigidbody ball = null, pusher = null;
        MeshRenderer zone = null;
        Material mat = new Material("Mat");
        Tween tween = null;
        GameObject jumper = null, mover = null;
        temp paddle = null;
        // Capturing starts before Build so the lines printed during the first frame are kept.
        CaptureLog();
        Build(() =>
        {
            zone = Make("Zone", 0, 0, typeof(BoxCollider), typeof(MeshRenderer), typeof(GravityEnabledCollider), typeof(collided)).GetComponent<MeshRenderer>();
            zone.sharedMaterial = mat;
            zone.GetComponent<collided>().mesh = zone;
            ball = Make("Ball", 0, 5, typeof(BoxCollider), typeof(Rigidbody), typeof(CustomGravity)).GetComponent<Rigidbody>();
            ball.GetComponent<CustomGravity>().gravityScale = 2;
            Make("Killer", -9, 0, typeof(BoxCollider), typeof(ObstacleDestroyCollider));
            GameObject obstacle = Make("Obstacle", -9, 0);
            tween = obstacle.transform.DOMoveX(1, 9);
            Make("Box", -9, 0, typeof(BoxCollider), typeof(Rigidbody)).transform.SetParent(obstacle.transform);
            pusher = Make("Pusher", 9, 0, typeof(Rigidbody), typeof(MyForce)).GetComponent<Rigidbody>();
            jumper = Make("Jumper", 0, 0, typeof(jump));
            MOVER move = Make("Mover", 0, 0, typeof(MOVER)).GetComponent<MOVER>();
            move.startMarker = Make("Start", 0, 0).transform;
            move.endMarker = Make("End", 3, 0).transform;
            mover = move.gameObject;
            paddle = Make("Paddle", 1, 2, typeof(BoxCollider2D), typeof(temp)).GetComponent<temp>();
            paddle.Paddle = paddle.GetComponent<BoxCollider2D>();
            paddle.Paddle.size = new Vector2(2, 1);
            paddle.Ball = Make("Ball2D", 3, 4);
        });
        // Removing carriage returns lets the two consecutive log lines match whatever line ending
        // the platform writes.
        Assert.Contains("Error: (0.00, 1.50, 0.00)\nError: (2.00, 2.50, 0.00)", Log.Replace("\r", ""));
        Assert.Equal(new Vector3(3, 4, 0), paddle.BallPosition);
        // The killer and the obstacle's box start at the same x of -9. After the first frame the
        // obstacle is gone and its DOMoveX tween is no longer active.
        Assert.Null(GameObject.Find("Obstacle"));
        Assert.False(tween.IsActive());

        // After G the pusher moves at -400 on z. After 0.3 s the ball's gravity is off and its y
        // speed is twice the pusher's, the same factor as the ball's gravityScale.
        Key(KeyCode.G);
        Assert.Equal(-400, pusher.velocity.z);
        Wait(0.3f);
        Assert.False(ball.useGravity);
        Assert.Equal(2 * pusher.velocity.y, ball.velocity.y, 3);
        Assert.Equal(Vector3.zero, jumper.transform.position);

        // The zone shows blue through a material other than the shared one it was given, which
        // stays white.
        Wait(0.7f);
        Assert.True(ball.useGravity);
        Assert.Equal(Color.blue, zone.sharedMaterial.color);
        Assert.Equal(Color.white, mat.color);
        // The mover is near x 1 about a second in and at x 2 a second later.
        Assert.InRange(mover.transform.position.x, 0.9f, 1.1f);

        Wait(1);
        Assert.Equal("(2.50, 1.50, -4.50)", jumper.transform.position.ToString());
        Assert.Equal("(2.00, 0.00, 0.00)", mover.transform.position.ToString());
    }

    [Fact]
    public void RecordRecordsWhileInputComesAndRewindsOnU()
    {
        Record record = null;
        Build(() =>
        {
            record = Make("Cube", 0, 0, typeof(Rigidbody), typeof(Record)).GetComponent<Record>();
            record.GetComponent<Rigidbody>().useGravity = false;
            record.childs = new[] { Make("Child", 0, 1).transform };
            record.childs[0].SetParent(record.transform);
        });
        Wait(0.1f);
        Assert.Empty(record.RecordedTransforms);

        SignalProvider.RaiseInputReceived(Enums.eDirection.Jump);
        record.transform.position = new Vector3(1, 0, 0);
        record.childs[0].localPosition = Vector3.zero;
        Wait(0.1f);
        int count = record.RecordedTransforms.Count;
        // 0.1 s is six frames, and the cube records 14 entries in them.
        Assert.Equal(14, count);
        // U starts the rewind. The list shrinks and the body turns kinematic.
        Key(KeyCode.U);
        Wait(0.05f);
        Assert.Equal(13, record.RecordedTransforms.Count);
        Assert.True(record.GetComponent<Rigidbody>().isKinematic);

        // Math.Round(14 * k_Frame / k_Frame) = 14 frames, one per record. That empties the list
        // and returns the cube to the origin and the child to local up.
        Wait(count * k_Frame);
        Assert.Empty(record.RecordedTransforms);
        Assert.Equal(Vector3.zero, record.transform.position);
        Assert.Equal(Vector3.up, record.childs[0].localPosition);
        Wait(0.1f);
        Assert.Empty(record.RecordedTransforms);
        // Once the rewind ends, physics resumes with gravity on, and nothing more is recorded
        // without new input.
        Assert.False(record.GetComponent<Rigidbody>().isKinematic);
        Assert.True(record.GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void EaseBounceExtendedServesAsAnEaseAndGameCenterFails()
    {
        EaseBounceExtended ease = new EaseBounceExtended();
        // Expected values: 0 at the start, about 0.25 at 0.18, 1 at the end, and 1 past the end.
        Assert.Equal(0, ease.BounceOutExtended(0));
        Assert.Equal(0.25f, ease.BounceOutExtended(0.18f), 0.01f);
        Assert.Equal(1, ease.BounceOutExtended(1), 4);
        Assert.Equal(1, ease.BounceOutExtended(2));

        Transform moved = Make("Moved", 0, 0).transform;
        // Used as a custom ease on a tween, it places the object at 10 times the ease value
        // halfway through and at 10 after the tween ends.
        moved.DOMoveX(10, 1).SetEase(ease);
        Wait(0.5f);
        Assert.Equal(10 * ease.BounceOutExtended(0.5f), moved.position.x, 1);
        Wait(0.6f);
        Assert.Equal(10, moved.position.x, 3);

        string reason = null;
        // Only the failure callback is expected here; reaching the success callback fails the
        // test.
        GameCenterSignature.Generate((a, b, c, d, e, f, g) => Assert.Fail("succeeded"), r => reason = r);
        Assert.Equal("GameCenter authentication is only available for iOS", reason);
    }
}
