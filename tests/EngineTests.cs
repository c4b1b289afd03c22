/*
 * Runs the game's own code in this test process on the host's scenes and checks its fields
 * directly after host commands or single frames. The static constructor points PlayerPrefs at a
 * fresh temporary folder and starts the host once for the class. play then loads a scene, lets
 * 0.04 seconds pass and forces the Game flow before returning the manager.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Game.Scripts;
using Assets.Game.Scripts.Role;
using DG.Tweening;
using ELROREL.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Rules that the host's scenes don't reach: the game's own code in this process, on the host's scenes.
[Collection("engine")]
public class EngineTests
{
    static EngineTests()
    {
        PlayerPrefs.folder = Directory.CreateTempSubdirectory().FullName;
        Host.Start();
    }

    private static GameManager play(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Command("wait 0.04");
        GameManager.Instance.flow = GameFlow.Game;
        return GameManager.Instance;
    }

    [Theory]
    [InlineData(Direction.Up, 0, 1)]
    [InlineData(Direction.Down, 0, -1)]
    [InlineData(Direction.Left, -1, 0)]
    [InlineData(Direction.Right, 1, 0)]
    public void SwipesHitOnlyInTheSetDirectionAndFarEnough(Direction direction, int x, int y)
    {
        var game = play("Plate");
        game.slideDirection = direction;
        int hp = game.destroyObject.hp;

        // Select is lazy, so the swipes run only when Assert.Equal enumerates hits, once each, and
        // each value is the total damage so far. For Up the swipes end at (540,1460), (540,460)
        // and (540,1260). Expecting 1, 1, 1 means only the first one, 500 pixels the set way,
        // hits, while the reverse and the 300-pixel swipe do not.
        var hits = new[] { 500, -500, 300 }.Select(length =>
        {
            Host.Command("swipe 540 960 " + (540 + x * length) + " " + (960 + y * length));
            return hp - game.destroyObject.hp;
        });

        Assert.Equal(new[] { 1, 1, 1 }, hits);
    }

    [Fact]
    public void OnlyAJumpOfMoreThanTwoInVerticalAccelerationShakes()
    {
        var game = play("GasTank");
        int hp = game.destroyObject.hp;

        // The steps between readings are 1.9, 1.9, 2.1, 1.1 and 1, and only the 2.1 jump from -1
        // to 1.1 is above two, hence exactly one hit.
        foreach (var y in new[] { -1f, 0.9f, -1f, 1.1f, 0f, -1f })
        {
            Input.acceleration = new Vector3(0, y, 0);
            // One frame per reading, so the game sees each acceleration in turn.
            Engine.Frame();
        }

        Assert.Equal(hp - 1, game.destroyObject.hp);
    }

    [Fact]
    public void CameraShakesNeverStack()
    {
        var camera = play("TV").cameraManager;

        camera.Shake(1, 1);
        Host.Command("wait 0.5");
        // The second shake comes half a second into the first; 1.1 seconds after the first, no
        // tween may remain and the camera must be back at zero local offset.
        camera.Shake(1, 1);
        Assert.True(DOTween.IsTweening(camera.mainCamera));
        Host.Command("wait 0.6");

        Assert.False(DOTween.IsTweening(camera.mainCamera));
        Assert.Equal(0, camera.mainCamera.localPosition.sqrMagnitude);
    }

    [Fact]
    public void PauseStopsTheRoundAndPlayRestartsIt()
    {
        var game = play("TV");
        Host.Command("wait 0.5");

        game.Pause();
        float playtime = game.playtime;
        Host.Command("wait 0.5");
        // Captured before Play, so the paused values are the ones after half a second of waiting,
        // not after resuming.
        var paused = (GameManager.IsPause, Time.timeScale, game.playtime);
        game.Play();
        Host.Command("wait 0.5");

        Assert.Equal((true, 0f, playtime), paused);
        Assert.Equal((false, 1f), (GameManager.IsPause, Time.timeScale));
        Assert.True(game.playtime > playtime);
    }

    [Fact]
    public void RolesCrossFadeToAStateAndDanceAnyOfTheirDances()
    {
        var role = GameObject.Instantiate(GlobalRes.Instance.Roles[0].prefab).GetComponent<RoleObject>();

        role.Play("wave");
        var state = role.myAnimator.Describe();
        var dances = new HashSet<string>();
        // A hundred draws to see every dance; the set must hold exactly three names, so any other
        // state would fail it too.
        for (int i = 0; i < 100; i++)
        {
            role.RandomPlayDance();
            dances.Add(role.myAnimator.Describe());
        }

        Assert.Equal("<wave>", state);
        Assert.Equal(new[] { "<dance1>", "<dance2>", "<dance3>" }, dances.OrderBy(d => d));
    }

    [Fact]
    public void TestComponentStepsItsClipATenthOnEachReleaseAndWrapsAfterTen()
    {
        var go = new GameObject("Test");
        var animation = go.AddComponent<Animation>();
        animation.AddClip(new AnimationClip(), "test");
        go.AddComponent<Test>();
        var times = new List<float>();

        // The n-th tap leaves the clip at 0.1·n seconds: the third gives 0.3 and the tenth 1.0,
        // while the eleventh wraps to exactly 0 and the clip keeps playing.
        for (int i = 0; i < 11; i++)
        {
            Host.Command("tap 0 0");
            times.Add(animation["test"].time);
        }

        Assert.Equal(0.3f, times[2], 3);
        Assert.Equal(1f, times[9], 3);
        Assert.Equal(0f, times[10]);
        Assert.True(animation.IsPlaying("test"));
    }
}
