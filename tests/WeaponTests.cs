using UnityEngine;
using Xunit;

public class WeaponTests
{
    [Fact]
    public void ShotgunFiresThreeVolleysAfterTheirDelaysEachAimedByItsOwnOffset()
    {
        Engine.Reset();
        Transform holder = new GameObject("BulletHolder") { tag = "BulletHolder" }.transform;
        GameObject bullet = new GameObject("Bullet");
        bullet.AddComponent<StraightLineBullet>().range = 100;
        bullet.SetActive(false);
        Shotgun shotgun = new GameObject("Shotgun").AddComponent<Shotgun>();
        shotgun.transform.parent = new GameObject("Owner").transform;
        shotgun.VolleyOne = new[] { bullet, bullet };
        shotgun.VolleyTwo = shotgun.VolleyThree = new[] { bullet };
        shotgun.angleOffsets = new[] { 0f, 90f, 180f, 270f };
        shotgun.delayOne = 0.09f;
        shotgun.delayTwo = 0.19f;
        shotgun.target = new Vector3(1, 0, 0);
        Engine.Step(World.Frame);

        shotgun.Fire();
        Assert.Equal(2, holder.childCount);
        World.Run(5 * World.Frame);
        Assert.Equal(2, holder.childCount);
        World.Run(World.Frame);
        Assert.Equal(3, holder.childCount);
        World.Run(11 * World.Frame);
        Assert.Equal(3, holder.childCount);
        World.Run(World.Frame);
        Assert.Equal(4, holder.childCount);
        World.Run(0.5f);
        Assert.Equal(4, holder.childCount);
        Vector3[] aims = { new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(-1, 0, 0), new Vector3(0, -1, 0) };
        for (int i = 0; i < aims.Length; i++)
        {
            World.Near(aims[i], holder.GetChild(i).GetComponent<Bullet>().destination);
        }
        shotgun.Fire();
        Assert.Equal(6, holder.childCount);
        shotgun.Fire();
        Assert.Equal(8, holder.childCount);
        World.Run(6 * World.Frame);
        Assert.Equal(9, holder.childCount);
    }

    [Fact]
    public void BulletFliesFacingItsDestinationHitsOnlyThePlayerOnceAndExpiresAtItsRange()
    {
        Engine.Reset();
        StraightLineBullet bullet = new GameObject("Bullet").AddComponent<StraightLineBullet>();
        bullet.gameObject.AddComponent<CircleCollider2D>().radius = 0.1f;
        bullet.damage = 5;
        bullet.speed = 6;
        bullet.range = 1;
        bullet.destination = new Vector3(0, 10, 0);
        PlayerStats player = Target("Player"), other = Target("Untagged");

        Engine.Step(World.Frame);
        World.Near(new Vector3(0, 0.1f, 0), bullet.transform.position);
        World.Near(new Vector3(0, 1, 0), bullet.transform.right);
        World.StepAway(player.transform);
        World.Run(7 * World.Frame);
        Assert.Equal((45, 50), (player.health, other.health));
        Assert.NotNull(GameObject.Find("Bullet"));
        World.Run(3 * World.Frame);
        Assert.Null(GameObject.Find("Bullet"));
    }

    private static PlayerStats Target(string tag)
    {
        GameObject target = new GameObject(tag) { tag = tag };
        target.transform.position = new Vector3(0, 0.5f, 0);
        target.AddComponent<Rigidbody2D>();
        target.AddComponent<CircleCollider2D>();
        PlayerStats stats = target.AddComponent<PlayerStats>();
        stats.health = 50;
        stats.maxHealth = 100;
        return stats;
    }
}
