/*
 * Builds small scenes by hand, without BattleScene, to check tower missiles, multi-target
 * missiles, the infernal ball, the float buff, shown particle effects and perish fields. Objects
 * are created at given positions with Obj, one-component prefabs with Pre, and skill items with a
 * damage and a buff list with Item; time moves with Scene.Run and Scene.Step. Every test also
 * checks that Scene.Errors stayed empty.
 */
using UnityEngine;
using Xunit;

public class EffectTests
{
    static GameObject Obj(float x = 0, float y = 0) { var g = new GameObject(); g.transform.position = new Vector3(x, y, 0); return g; }
    static Creature Mob(float x) { return Obj(x).AddComponent<Creature>(); }
    static GameObject Pre<T>(string n = "p") where T : Component { var p = GameObject.CreatePrefab(n); p.AddComponent<T>(); return p; }
    static SkillDataItem Item(float harm, params Buff[] bs) { var i = new SkillDataItem { damageData = new DamageData(harm, 0, 0, 0) }; i.buffs.AddRange(bs); return i; }

    [Fact]
    public void TowerMissileHitsItsMobWithTowerConfigDamage()
    {
        Scene.Clear();
        User.ResetInstance();
        User.Instance.TowerLevel = 2;
        var game = Obj();
        game.AddComponent<BattleController>();
        game.AddComponent<ParticleHelper>().effectTowerAttackBoom = Pre<ParticleScaler>();
        game.AddComponent<SoundManager>().bgmSounds = new BGMSounds { source = game.AddComponent<AudioSource>() };
        // Only index 2 is filled, the one TowerLevel 2 picks: 20 damage with baseHarmAppendRate
        // 0.5.
        game.AddComponent<TowerConfig>().levels = new[] { null, null,
            new AllyLevelInfo { attackData = new AttackData(new DamageData(20, 0.5f, 0, 0), new AttackSpeedData(1, 0)) } };
        var t = Obj();
        // The tower object stays inactive until all its parts are attached and assigned.
        t.SetActive(false);
        t.AddComponent<Collider2D>();
        t.AddComponent<HP>();
        var tower = t.AddComponent<Tower>();
        tower.anim = t.AddComponent<SkeletonAnimation>();
        tower.glowingBall = tower.diamondBone = Obj(0, 2);
        tower.missilePrefab = Pre<TowerMissile>();
        tower.missilePrefab.GetComponent<TowerMissile>().speed = 30;
        t.SetActive(true);
        Creature target = Mob(3), other = Mob(-4);
        // Mobs made here are registered with BattleController by hand.
        BattleController.instance.RegisterMob(1, target.gameObject);
        BattleController.instance.RegisterMob(2, other.gameObject);
        tower.Reset();
        tower.Enable();
        Scene.Run(1.5f);
        Assert.Empty(Scene.Errors);
        Assert.Equal(70f, target.hp.currentHp); // 20 * (1 + 0.5) from level 2
        Assert.Equal(100f, other.hp.currentHp);
        Assert.Empty(Object.FindObjectsOfType<TowerMissile>());
        // The boom effect appears at the target's x of 3.
        Assert.Equal(3f, Object.FindObjectOfType<ParticleScaler>().transform.position.x);
    }

    [Fact]
    public void MultiTargetMissilesSpreadOverTheTargetsAndHitThem()
    {
        Scene.Clear();
        Creature a = Mob(3), b = Mob(-3);
        var skill = Obj().AddComponent<MultiTargetMissilesSkill>();
        skill.missilePrefab = Pre<TargetMissile>();
        skill.missilePrefab.GetComponent<TargetMissile>().speed = 20;
        skill.missilesCount = 3;
        var ia = Item(10, new Buff(BuffActionType.DoT, BuffType.Petrified, 9), new Buff(BuffActionType.DoT, BuffType.HolePower, 9));
        var ib = Item(5);
        // ReleaseSkill returns 3 for missilesCount 3 over two targets; the extra missile goes to
        // the first target, so a takes ia twice along with both its buffs and b takes ib once with
        // none.
        Assert.Equal(3, skill.ReleaseSkill(new[] {
            new TargetSkillDataItem { target = a.gameObject, item = ia },
            new TargetSkillDataItem { target = b.gameObject, item = ib } }, Vector3.zero));
        Scene.Run(0.5f);
        Assert.Equal(80f, a.hp.currentHp); // two missiles with ia
        Assert.Equal(95f, b.hp.currentHp);
        var bm = a.GetComponent<BuffManager>();
        Assert.True(bm.HasBuffType(BuffType.Petrified) && bm.HasBuffType(BuffType.HolePower));
        Assert.False(b.GetComponent<BuffManager>().HasBuffType(BuffType.Petrified));

        skill.adjustTargetNum = true;
        // With adjustTargetNum set, the count follows the two targets instead of missilesCount 3,
        // each missile carrying ib: a 80 to 75, b 95 to 90.
        Assert.Equal(2, skill.ReleaseSkill(new[] { a.gameObject, b.gameObject }, Vector3.zero, ib));
        Scene.Run(0.5f);
        Assert.Equal(75f, a.hp.currentHp);
        Assert.Equal(90f, b.hp.currentHp);
        Assert.Empty(Object.FindObjectsOfType<TargetMissile>());
        Assert.Empty(Scene.Errors);
    }

    [Fact]
    public void InfernalBallAndFloatMoves()
    {
        Scene.Clear();
        Obj().AddComponent<BattleController>();
        var ball = Obj().AddComponent<SpellInfernalBall>();
        ball.explosionPrefab = GameObject.CreatePrefab("boom");
        ball.targetPos = new Vector2(4, -2);
        // The ball reaches (4, -2) between 1.45 s and 1.55 s, explodes exactly there and is
        // destroyed.
        Scene.Run(1.45f);
        Assert.Null(GameObject.Find("boom(Clone)"));
        Scene.Run(0.1f);
        Assert.Equal(new Vector3(4, -2, 0), GameObject.Find("boom(Clone)").transform.position);
        Assert.True(ball == null);

        var owner = Obj();
        owner.AddComponent<Collider2D>();
        var anim = Obj().transform;
        anim.SetParent(owner.transform);
        anim.gameObject.AddComponent<SkeletonAnimation>();
        owner.AddComponent<Creature>();
        var field = Obj();
        Scene.Step();
        // FloatBuff lifts the anim child to local y 3 within 0.6 s while the owner touches the
        // field collider.
        owner.GetComponent<BuffManager>().AddBuff(new FloatBuff(3, field.AddComponent<Collider2D>()));
        Scene.Run(0.6f);
        Assert.Equal(3f, anim.localPosition.y);
        // Moving the field to x 9 ends the contact, and the child is back at 0 within 0.2 s.
        field.transform.position = new Vector3(9, 0, 0);
        Scene.Run(0.2f);
        Assert.Equal(0f, anim.localPosition.y);
        // Cut short during the rise, the float still comes down for good.
        field.transform.position = Vector3.zero;
        owner.GetComponent<BuffManager>().AddBuff(new FloatBuff(3, field.GetComponent<Collider2D>()));
        Scene.Run(0.2f);
        field.transform.position = new Vector3(9, 0, 0);
        Scene.Run(0.6f);
        Assert.Equal(0f, anim.localPosition.y);
        Assert.Empty(Scene.Errors);
    }

    [Fact]
    public void ShownEffectsSitOnTheEffectLayerAndFieldsGo()
    {
        Scene.Clear();
        var fx = Pre<ParticleScaler>();
        fx.GetComponent<ParticleScaler>().particleScale = 2;
        fx.transform.localScale = new Vector3(1, 2, 1);
        Obj().AddComponent<ParticleHelper>().Show(fx, new Vector3(1, 2, 3), 1.5f);
        var field = Obj();
        field.AddComponent<Collider2D>();
        field.AddComponent<SpellPerishField>().duration = 2;
        Scene.Step();
        var e = Object.FindObjectOfType<ParticleScaler>().transform;
        // Show puts the effect at the given x and y with z replaced by Z.Effect, and scales the
        // prefab's (1, 2, 1) by particleScale 2 and by 1.5, giving (3, 6, 3).
        Assert.Equal(new Vector3(1, 2, Z.Effect), e.position);
        Assert.Equal(new Vector3(3, 6, 3), e.localScale);
        // A field with duration 2 is still there 1.9 s after the Step and gone by 2.1 s.
        Scene.Run(1.9f);
        Assert.True(field != null);
        Scene.Run(0.2f);
        Assert.True(field == null);
        Assert.Empty(Scene.Errors);
    }
}
