/*
 * Drives each skill through a fixed order of helpers. InPlay gives a body prefab a master, an
 * optional inventory with magazines and an attack speed, then clears the shared projectile, sound
 * and muzzle-flash records. Press picks the variant, executes the skill and ticks its machine once
 * to enter the state. RunToEnd ticks until the machine leaves that state and reports the state's
 * age when the first projectile appeared. Because the records are cleared only in InPlay, every
 * check after it sees only that test's output.
 */
using System.Linq;
using DBZUtils;
using EntityStates;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using Xunit;

namespace Frieza.Tests
{
    /// <summary>
    /// Each skill pressed on a body in play and its machine ticked, as the game does. Each test
    /// plays its own form, so that no state is left over from another.
    /// </summary>
    public class SkillTests
    {
        /// <summary>
        /// The prefab itself is changed, not a copy, so the master, inventory and attack speed stay
        /// on it after the test. With inventory false, the null inventory makes the ?. skip
        /// GiveItem.
        /// </summary>
        private static CharacterBody InPlay(string bodyName, float attackSpeed = 1f, int magazines = 0, bool inventory = true)
        {
            CharacterBody body = Host.Body(bodyName);
            GameObject master = new GameObject("Master");
            body.master = master.AddComponent<CharacterMaster>();
            body.inventory = inventory ? master.AddComponent<Inventory>() : null;
            body.inventory?.GiveItem(RoR2Content.Items.SecondarySkillMagazine, magazines);
            body.baseAttackSpeed = attackSpeed;
            body.RecalculateStats();
            ProjectileManager.instance.firedProjectiles.Clear();
            AkSoundEngine.postedEvents.Clear();
            EffectManager.muzzleFlashes.Clear();
            return body;
        }

        // Presses the skill and ticks once, which enters its state.
        private static EntityStateMachine Press(GenericSkill skill, int variant = 0)
        {
            // The variant is set before executing, so skillDef, and with it the state machine name
            // looked up below, belong to the chosen variant.
            skill.variantIndex = variant;
            skill.ExecuteIfReady();
            EntityStateMachine machine = EntityStateMachine.FindByCustomName(skill.gameObject, skill.skillDef.activationStateMachineName);
            machine.FixedUpdate();
            return machine;
        }

        // Ticks until the state ends; gives the state's age at the tick that fired the first projectile.
        private static float RunToEnd(EntityStateMachine machine)
        {
            EntityState state = machine.state;
            // -1 means that no projectile fired before the state ended.
            float firedAt = -1f;
            while (machine.state == state)
            {
                machine.FixedUpdate();
                if (firedAt < 0f && ProjectileManager.instance.firedProjectiles.Count > 0)
                    firedAt = state.fixedAge;
            }
            // The state must end by returning to Idle, not by moving to some other state.
            Assert.IsType<Idle>(machine.state);
            return firedAt;
        }

        /// <summary>
        /// This passes only when age is the first tick at or past the target. For 0.065 s with 0.02
        /// s ticks, 0.08 passes because 0.08 - 0.02 = 0.06 &lt; 0.065, while 0.10 would fail.
        /// </summary>
        private static void AssertFirstTickAtOrPast(float seconds, float age) =>
            Assert.True(age >= seconds && age - Time.fixedDeltaTime < seconds, $"{age} s for {seconds} s");

        private static AnimationEventBehaviour Events(CharacterBody body) =>
            body.GetComponent<ModelLocator>().modelTransform.GetComponent<AnimationEventBehaviour>();

        [Fact]
        public void Ki_blast_fires_once_for_damage_times_magazines_on_attack_speed_timings()
        {
            CharacterBody body = InPlay("Frieza (3rd Form)Body", attackSpeed: 2f, magazines: 3);
            EntityStateMachine machine = Press(body.GetComponent<SkillLocator>().secondary);
            EntityState state = Assert.IsType<Secondary>(machine.state);

            // Attack speed 2 halves both timings: the fire at 0.13 s becomes 0.065 s and the end
            // at 0.6 s becomes 0.3 s.
            AssertFirstTickAtOrPast(0.13f / 2f, RunToEnd(machine));
            AssertFirstTickAtOrPast(0.6f / 2f, state.fixedAge);
            FireProjectileInfo projectile = Assert.Single(ProjectileManager.instance.firedProjectiles);
            Assert.Same(DBZUtils.Prefabs.deathBeamProjectile, projectile.projectilePrefab);
            // 36 times the 3 magazines given in InPlay, with force 40.
            Assert.Equal((36f * 3f, 40f), (projectile.damage, projectile.force));
            // Exactly these two sounds, charge then fire, in that order.
            Assert.Equal(new[] { DBZUtils.Sounds.Play_DBZ_Common_DeathBeam_Charge, DBZUtils.Sounds.Play_DBZ_Common_DeathBeam_Fire },
                AkSoundEngine.postedEvents.Select(posted => posted.eventId));
        }

        [Fact]
        public void Ki_blast_needs_an_inventory_to_fire_and_authority_to_spawn_and_end()
        {
            // With no inventory the state still runs to its end, but nothing is fired.
            CharacterBody body = InPlay("Frieza (Full Power)Body", inventory: false);
            RunToEnd(Press(body.GetComponent<SkillLocator>().secondary));
            Assert.Empty(ProjectileManager.instance.firedProjectiles);

            body = InPlay("Frieza (Full Power)Body");
            EntityStateMachine machine = Press(body.GetComponent<SkillLocator>().secondary);
            // Authority is removed after entry. The fire sound still posts, but no projectile is
            // spawned, and after 60 ticks (1.2 s, past the 0.6 s end at attack speed 1) the state
            // has not ended.
            machine.state.isAuthority = false;
            for (int tick = 0; tick < 60; tick++)
                machine.FixedUpdate();
            Assert.Contains(DBZUtils.Sounds.Play_DBZ_Common_DeathBeam_Fire, AkSoundEngine.postedEvents.Select(posted => posted.eventId));
            Assert.Empty(ProjectileManager.instance.firedProjectiles);
            Assert.IsType<Secondary>(machine.state);
        }

        [Fact]
        public void Death_beam_fires_the_piercing_beam_at_0_3_s_and_ends_at_1_4_s()
        {
            CharacterBody body = InPlay("FriezaBody");
            EntityStateMachine machine = Press(body.GetComponent<SkillLocator>().secondary, variant: 1);
            EntityState state = Assert.IsType<SecondaryAlt>(machine.state);

            AssertFirstTickAtOrPast(0.3f, RunToEnd(machine));
            AssertFirstTickAtOrPast(1.4f, state.fixedAge);
            FireProjectileInfo projectile = Assert.Single(ProjectileManager.instance.firedProjectiles);
            Assert.Same(DBZUtils.Prefabs.deathBeamProjectilePierce, projectile.projectilePrefab);
            // No magazines still count as one.
            Assert.Equal(1.2f * 12f, projectile.damage, 4);
        }

        [Fact]
        public void Death_ball_holds_armor_while_it_lasts_and_fires_once_per_animation_event()
        {
            CharacterBody body = InPlay("Frieza (Final Form)Body");
            AnimationEventBehaviour events = Events(body);
            // Setting the flag before the press stands in for one left over from an earlier cast.
            events.sphereScale = true;
            EntityStateMachine machine = Press(body.GetComponent<SkillLocator>().special);
            Assert.IsType<Special>(machine.state);
            // The armor buff is given on entry and, as checked at the end, removed on exit.
            Assert.Equal(1, body.GetBuffCount(DBZUtils.Prefabs.armorBoost));

            // A flag left over from an earlier cast is cleared on entry.
            for (int tick = 0; tick < 10; tick++)
                machine.FixedUpdate();
            Assert.Empty(ProjectileManager.instance.firedProjectiles);

            // Set again after entry, the flag now triggers the single fire.
            events.sphereScale = true;
            RunToEnd(machine);
            FireProjectileInfo projectile = Assert.Single(ProjectileManager.instance.firedProjectiles);
            Assert.Same(DBZUtils.Prefabs.deathBallProjectile, projectile.projectilePrefab);
            Assert.Equal((14f * 48f, 2000f), (projectile.damage, projectile.force));
            Assert.Equal(0, body.GetBuffCount(DBZUtils.Prefabs.armorBoost));
        }

        [Fact]
        public void Death_slash_swings_and_fires_along_the_aim_held_at_entry_per_animation_event()
        {
            CharacterBody body = InPlay("Frieza (Golden)Body");
            body.aimDirection = new Vector3(0f, 0f, 1f);
            // The last GenericSkill found on the body and its children, pressed with its default
            // variant, enters SpecialAlt.
            EntityStateMachine machine = Press(body.gameObject.GetComponentsInChildren<GenericSkill>().Last());
            Assert.IsType<SpecialAlt>(machine.state);
            // The aim changes after entry. The projectile's rotation must still match the entry
            // aim (0, 0, 1), which shows the aim is captured at entry.
            body.aimDirection = new Vector3(1f, 0f, 0f);

            machine.FixedUpdate();
            // Without the fire flag, a tick fires nothing.
            Assert.Empty(ProjectileManager.instance.firedProjectiles);
            Events(body).fire = true;
            RunToEnd(machine);

            FireProjectileInfo projectile = Assert.Single(ProjectileManager.instance.firedProjectiles);
            Assert.Same(DBZUtils.Prefabs.deathSlashProjectile, projectile.projectilePrefab);
            Assert.Equal((9f * 72f, 900f), (projectile.damage, projectile.force));
            // Compared with the look rotation of the entry aim, not the later (1, 0, 0).
            Assert.Equal(Util.QuaternionSafeLookRotation(new Vector3(0f, 0f, 1f)), projectile.rotation);
            Assert.Equal((DBZUtils.Prefabs.deathSlashSwingEffect, "swingMuzzle"),
                Assert.Single(EffectManager.muzzleFlashes.Select(flash => (flash.effectPrefab, flash.muzzleName))));
            Assert.Contains(DBZUtils.Sounds.Play_DBZ_Common_DeathSlash_Swing, AkSoundEngine.postedEvents.Select(posted => posted.eventId));
        }
    }
}
