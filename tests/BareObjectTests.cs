/*
 * Runs single scripts, each on a one-object level with no host. bare registers a "Bare" level
 * whose builder creates the object, adds the script and lets the test wire it. It then loads the
 * level so Awake has run before the script comes back. frame sets the Fire button and horizontal
 * axis, then runs one frame, so each frame's input is explicit.
 */
using System;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scripts that need no level, each on a bare GameObject run through frames.
/// </summary>
public class BareObjectTests
{
    /// <summary>
    /// The builder runs inside LoadLevel, outside any frame, so script is set before the return.
    /// Re-registering "Bare" replaces the last test's builder.
    /// </summary>
    private static T bare<T>(Action<GameObject, T> setup) where T : MonoBehaviour, new()
    {
        T script = null;
        // This is set here because these tests never call Play.start.
        Time.deltaTime = 1f / 60f;
        Engine.registerLevel("Bare", () =>
        {
            GameObject gameObject = new GameObject("Bare");
            script = gameObject.AddComponent<T>();
            setup(gameObject, script);
        });
        Application.LoadLevel("Bare");
        return script;
    }

    private static void frame(bool fire, float horizontal)
    {
        Input.setButton("Fire", fire);
        Input.setAxisRaw("Horizontal", horizontal);
        Engine.runFrame();
    }

    [Fact]
    public void gameControllerCountsAPressOnceAndNotFromTheStart()
    {
        GameControllerScript controller = bare<GameControllerScript>((gameObject, script) => { });
        Assert.Same(controller, GameControllerScript.m_instance);
        // Fire is held on the very first frame, yet no press is counted. A press counts only after
        // a frame without it, and only once while held.
        frame(true, 0f);
        Assert.False(controller.m_firePressed);
        frame(false, 0f);
        frame(true, 0f);
        Assert.True(controller.m_firePressed);
        frame(true, 0f);
        Assert.False(controller.m_firePressed);
    }

    [Fact]
    public void gameControllerHasAHalfAxisDeadZone()
    {
        GameControllerScript controller = bare<GameControllerScript>((gameObject, script) => { });
        // A value of -0.5 is not enough to count as left; -0.6 is, so the threshold lies strictly
        // beyond half the axis.
        frame(false, -0.5f);
        Assert.False(controller.m_left || controller.m_right);
        frame(false, -0.6f);
        Assert.True(controller.m_left && !controller.m_right);
        frame(false, 0.6f);
        Assert.True(controller.m_right && !controller.m_left);
    }

    [Fact]
    public void fadeCoversUncoversAndCoversAgain()
    {
        FadeScript fade = bare<FadeScript>((gameObject, script) =>
        {
            script.m_fadeSprite = gameObject.AddComponent<UISprite>();
            script.m_fadeCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        });
        UISprite sprite = fade.m_fadeSprite;
        // At 60 frames a second, 150 frames (2.5 s) bring alpha to 0. The next 120 frames bring it
        // to about half, not finished. The 31 frames after that make it full and finished.
        Engine.runFrame();
        Assert.InRange(sprite.alpha, 0.95f, 1f);
        run(149);
        Assert.Equal(0f, sprite.alpha);
        run(120);
        Assert.InRange(sprite.alpha, 0.45f, 0.55f);
        Assert.False(fade.isFinished());
        run(31);
        Assert.Equal(1f, sprite.alpha);
        Assert.True(fade.isFinished());
    }

    /// <summary>
    /// Runs frames with whatever input was last set.
    /// </summary>
    private static void run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.runFrame();
        }
    }
}
