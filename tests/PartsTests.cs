/*
 * Checks small parts on their own: which audio source each sound goes to, the cycle of lit arrows
 * and the direction arrow's heading, click-to-move against the hit layer, and the path node's
 * total cost.
 */
using UnityEngine;
using Xunit;

/// <summary>Sounds, arrows, click to move and the path node.</summary>
public class PartsTests
{
    [Fact]
    public void SoundsGoToTheirSourcesAndCutterPlaysNothing()
    {
        Game.Reset();
        Game.Load("IXDEVEL_MainMenu");
        AudioSource sound = Game.Get<AudioSource>("SoundSource"), music = Game.Get<AudioSource>("MusicSource");

        // Button goes to the sound source and leaves the music alone. PanelsClip loops on the
        // music source, ServiceStation plays there once, and Cutter changes neither clip.
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Button);
        Assert.Equal("button", sound.clip.name);
        Assert.Equal("MainMenu", music.clip.name);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.PanelsClip);
        Assert.Equal("PanelsClip", music.clip.name);
        Assert.True(music.loop);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.ServiceStation);
        Assert.Equal("serviceStation", music.clip.name);
        Assert.False(music.loop);
        IXDEVEL_SoundManager.PlaySound(IXDEVEL_SoundManager.NameOfSounds.Cutter);
        Assert.Equal("serviceStation", music.clip.name);
        Assert.Equal("button", sound.clip.name);
    }

    [Fact]
    public void ArrowsLightInTurnAndTheDirectionArrowTurnsToItsTarget()
    {
        Game.Reset();
        Game.Level(2);
        // The animated arrows light one at a time, about every 0.3 s, and return to the first
        // after three steps.
        Game.Play("wait 0.02");
        Assert.True(Game.Active("AnimatedArrow0"));
        Assert.False(Game.Active("AnimatedArrow1"));
        Game.Play("wait 0.3");
        Assert.True(Game.Active("AnimatedArrow1"));
        Assert.False(Game.Active("AnimatedArrow2"));
        Game.Play("wait 0.6");
        Assert.True(Game.Active("AnimatedArrow0"));
        Assert.False(Game.Active("AnimatedArrow1"));

        Vector3 target = Host.Find("PickupPoint").transform.position;
        // Yaw from the target position alone: atan2 of x over z, in degrees, moved into the range
        // 0 to 360. A target at (0, 0, 40) gives 0, and one at (-40, 0, 0) gives -90 + 360 = 270.
        float expected = (System.MathF.Atan2(target.x, target.z) * Mathf.Rad2Deg + 360) % 360;
        Assert.Equal(expected, Host.Find("Arrow1").transform.eulerAngles.y, 2);
        // The arrow turns only about y and stays level.
        Assert.Equal(0, Host.Find("Arrow1").transform.eulerAngles.x);
    }

    [Fact]
    public void ClickOnTheGroundMovesTheTargetThere()
    {
        Game.Reset();
        Game.Level(2);

        Game.Play("click 520 480");

        // The ground hit keeps the clicked x and z and sets y to -4.5.
        Assert.Equal(new Vector3(520, -4.5f, 480), Host.Find("MoveTarget").transform.position);
    }

    [Fact]
    public void ClickOffTheHitLayerMovesNothing()
    {
        Game.Reset();
        Game.Level(2);

        Game.Play("click 700 500");

        // (500, 0, 500) is where the target starts; a click at 700, 500 leaves it there.
        Assert.Equal(new Vector3(500, 0, 500), Host.Find("MoveTarget").transform.position);
    }

    [Fact]
    public void NodeCostIsTheSumOfItsCosts()
    {
        Node node = new Node(false, new Vector3(1, 0, 2), 1, 2) { igCost = 14, ihCost = 20 };

        // FCost adds igCost and ihCost: 14 + 20 = 34.
        Assert.Equal(34, node.FCost);
    }
}
