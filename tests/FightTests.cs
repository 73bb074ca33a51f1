using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    private static readonly Vector3 Center = new Vector3(-0.5f, -2.5f, 0);

    [Fact]
    public void BoundKeysMoveThePlayerAlongItsOwnAxesShowingItsFacing()
    {
        Transform player = World.Fight(World.Quiet).transform;
        float step = player.GetComponent<PlayerMovement>().runSpeed * World.Frame;
        World.Near(new Vector3(step, 0, 0), Moved(player, KeyCode.D));
        Assert.Equal((true, false), (player.GetChild(0).gameObject.activeSelf, player.GetChild(1).gameObject.activeSelf));
        World.Near(new Vector3(-step, 0, 0), Moved(player, KeyCode.A));
        Assert.Equal((false, true), (player.GetChild(0).gameObject.activeSelf, player.GetChild(1).gameObject.activeSelf));
        World.Near(new Vector3(-0.7f * step, 0.7f * step, 0), Moved(player, KeyCode.A, KeyCode.W));
        player.rotation = Quaternion.Euler(0, 0, 90);
        World.Near(new Vector3(0, step, 0), Moved(player, KeyCode.D));
    }

    // Holds the keys a frame for the movement to take them, then gives how far one more frame moves the player.
    private static Vector3 Moved(Transform player, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Input.Press(key);
        }
        Engine.Step(World.Frame);
        Vector3 start = player.position;
        Engine.Step(World.Frame);
        foreach (KeyCode key in keys)
        {
            Input.Release(key);
        }
        return player.position - start;
    }

    [Fact]
    public void RotateKeysTurnCameraAndPlayerTogetherAndResetTurnsThemBack()
    {
        Transform player = World.Fight(World.Quiet).transform;
        MainCamerMovement camera = World.Find<MainCamerMovement>("Main Camera");
        Input.Press(KeyCode.E);
        World.Run(0.5f);
        float angle = -camera.keyboardSensitivity * 0.5f;
        World.Near(new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0), player.right);
        World.Near(player.right, camera.transform.right);
        Input.Release(KeyCode.E);
        Input.Press(KeyCode.Z);
        Engine.Step(World.Frame);
        World.Near(new Vector3(1, 0, 0), player.right);
        World.Near(new Vector3(1, 0, 0), camera.transform.right);
    }

    [Fact]
    public void HealthRegeneratesUpToMaxAndZeroLoadsGameOverUnlessGodMode()
    {
        PlayerStats player = World.Fight(World.Quiet);
        Engine.Step(World.Frame);
        player.health = player.maxHealth - player.regen - 1;
        World.Run(1.5f);
        Assert.Equal(player.maxHealth - 1, player.health);
        World.Run(2f);
        Assert.Equal(player.maxHealth, player.health);
        player.health = 0;
        Engine.Step(World.Frame);
        Assert.Equal("MainScene", World.Scene());
        player.godMode = false;
        player.health = 0;
        Engine.Step(World.Frame);
        Assert.Equal("GameOver", World.Scene());
    }

    [Fact]
    public void HealthUIShowsHealthOverMaxHealth()
    {
        PlayerStats player = World.Fight(World.Quiet);
        player.regen = 0;
        player.health = 40;
        Engine.Step(World.Frame);
        Assert.Equal("40/" + player.maxHealth, World.Find<Text>("HealthUI").text);
        Assert.Equal(40f / player.maxHealth, World.Find<Slider>("HealthUI").value, 5);
    }

    [Fact]
    public void Oryx3FliesToItsStartThenCirclesTheCentreFiringAfterAboutTwoSeconds()
    {
        Transform player = World.Fight("Oryx Portal", "Oryx Portal (1)", "Oryx Portal (2)", "BeamSpawner").transform;
        Transform oryx = GameObject.Find("Oryx 3").transform;
        Transform bullets = GameObject.FindGameObjectWithTag("BulletHolder").transform;
        for (int frame = 0; Vector3.Distance(oryx.position, new Vector3(3.27f, 3.62f, 0)) > 0; frame++)
        {
            Assert.True(frame < 600);
            Engine.Step(World.Frame);
        }
        float radius = Vector3.Distance(oryx.position, Center);
        for (int frame = 0; frame < 105; frame++)
        {
            Vector3 before = oryx.position;
            Engine.Step(World.Frame);
            Assert.Equal(radius, Vector3.Distance(oryx.position, Center), 3);
            Assert.True(Vector3.Distance(before, oryx.position) > 0);
        }
        Assert.Equal(0, bullets.childCount);
        World.Run(0.5f);
        Assert.True(bullets.childCount > 0);
        player.rotation = Quaternion.Euler(0, 0, 30);
        Engine.Step(World.Frame);
        World.Near(player.right, oryx.right);
    }

    [Fact]
    public void PortalStopsAfter88ShotsUnlessInfinite()
    {
        Assert.Equal(88, PortalShots(false));
        Assert.True(PortalShots(true) > 88);
    }

    // Runs one portal for 22 s and counts its shots by the bullets that they put under the BulletHolder.
    private static int PortalShots(bool infinite)
    {
        World.Fight("Oryx 3", "Oryx Portal (1)", "Oryx Portal (2)", "BeamSpawner");
        World.Find<Settings>("SettingsManager").infinite = infinite;
        Transform holder = GameObject.FindGameObjectWithTag("BulletHolder").transform;
        HashSet<Transform> bullets = new HashSet<Transform>();
        for (int frame = 0; frame < 22 * 60; frame++)
        {
            Engine.Step(World.Frame);
            for (int i = 0; i < holder.childCount; i++)
            {
                bullets.Add(holder.GetChild(i));
            }
        }
        int perShot = 0;
        foreach (GameObject shotgun in World.Find<OryxPortal>("Oryx Portal").currentPhase.GetComponent<Phase>().shotguns)
        {
            Shotgun volleys = shotgun.GetComponent<Shotgun>();
            perShot += volleys.VolleyOne.Length + volleys.VolleyTwo.Length + volleys.VolleyThree.Length;
        }
        return bullets.Count / perShot;
    }

    [Fact]
    public void BeamsSpreadRoundTheSpawnerArmForTheirDurationHitOnceAndGo()
    {
        PlayerStats player = World.Fight("Oryx 3", "Oryx Portal", "Oryx Portal (1)", "Oryx Portal (2)");
        player.regen = 0;
        player.transform.rotation = Quaternion.Euler(0, 0, 45);
        Engine.Step(World.Frame);
        BeamSpawner spawner = World.Find<BeamSpawner>("BeamSpawner");
        Transform beams = spawner.transform;
        Assert.Equal(spawner.numPerFire, beams.childCount);
        for (int i = 0; i < beams.childCount; i++)
        {
            Assert.True(Vector3.Distance(beams.GetChild(i).position, beams.position) <= spawner.fireRadius);
            for (int j = 0; j < i; j++)
            {
                Assert.True(Vector3.Distance(beams.GetChild(i).position, beams.GetChild(j).position) >= 1.5f);
            }
        }
        Beam beam = beams.GetChild(0).GetComponent<Beam>();
        player.transform.position = beam.transform.position;
        int health = player.health;
        World.Run(beam.delay - 0.1f);
        Assert.Equal((false, false, health), Armed(beam, player));
        World.Near(player.transform.right, beam.transform.right);
        World.Run(0.2f);
        Assert.Equal((true, true, health - beam.damage), Armed(beam, player));
        World.StepAway(player.transform);
        World.Run(beam.duration - 0.2f - World.Frame);
        Assert.Equal((true, true, health - beam.damage), Armed(beam, player));
        World.Run(0.2f);
        Assert.Equal((false, false, health - beam.damage), Armed(beam, player));
        World.Run(beam.fade);
        Assert.Equal(0, beams.childCount);

        // With no room to keep them apart, at the default radius of 0, the spawner still fires.
        World.Fight("Oryx 3", "Oryx Portal", "Oryx Portal (1)", "Oryx Portal (2)");
        spawner = World.Find<BeamSpawner>("BeamSpawner");
        spawner.fireRadius = 0;
        Assert.True(Task.Run(() => Engine.Step(World.Frame)).Wait(10000));
        Assert.Equal(spawner.numPerFire, spawner.transform.childCount);
    }

    private static (bool, bool, int) Armed(Beam beam, PlayerStats player)
    {
        return (beam.GetComponent<CircleCollider2D>().enabled, beam.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled, player.health);
    }

    [Fact]
    public void TimerLoadsVictoryAfter24SecondsUnlessInfinite()
    {
        World.Fight(World.Quiet);
        World.Run(23.9f);
        Assert.Equal("MainScene", World.Scene());
        World.Run(0.2f);
        Assert.Equal("Victory", World.Scene());
        World.Fight(World.Quiet);
        World.Find<Settings>("SettingsManager").FlipInfinite();
        World.Run(25f);
        Assert.Equal("MainScene", World.Scene());
    }
}
