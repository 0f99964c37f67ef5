/*
 * Runs the character's secondary and special skills as entity states built on BaseDBZSkillState.
 * Each state starts its animation, sound and skill-cast hooks in OnEnter, fires its projectile
 * from FixedUpdate, and returns to the main state on the authority once fixedAge passes its
 * duration. Secondary fires after a delay scaled by attack speed, and SecondaryAlt reuses it by
 * changing its field values. Special and SpecialAlt fire only when a flag on eventBehaviour
 * becomes true. They clear that flag when the state starts and again when they fire, so each cast
 * fires once. Projectiles spawn only on the authority, while sounds and effects play on every
 * peer.
 */
using BepInEx;
using DBZUtils;
using EntityStates;

using R2API;
using R2API.Utils;

using RoR2;
using RoR2.Projectile;


using UnityEngine;
using UnityEngine.Networking;



namespace Frieza
{
    internal class Prefabs
    {
        
        internal static void CreatePrefabs()
        {
            
        }
    }


    internal class CharacterMain : DBZCharacterMain
    {
        // Add all character skill/skin/color overrides here!
    }

    // SECONDARY SKILL CLASS
    internal class Secondary : BaseDBZSkillState
    {
        /// <summary>
        /// Both values are set in OnEnter from the base values divided by attack speed.
        /// </summary>
        public float duration;
        public float minFireDuration;

        public float baseDuration = 0.6f;
        public float baseMinFireDuration = 0.130f;

        /// <summary>
        /// This initializer reads the shared prefab when the state object is created, so
        /// SecondaryAlt must replace it before OnEnter.
        /// </summary>
        public GameObject projectilePrefab = DBZUtils.Prefabs.deathBeamProjectile;

        public string animName = "KiBlast";
        public float damageCoefficient = 1f;
        /// <summary>
        /// Set once the shot has happened, so FixedUpdate fires a single projectile per entry into
        /// the state.
        /// </summary>
        public bool fireProjectile = false;

        public override void OnEnter()
        {
            base.OnEnter();
            // At attack speed 2 the state lasts 0.6 / 2 = 0.3 s and can fire after 0.13 / 2 =
            // 0.065 s.
            duration = baseDuration / attackSpeedStat;
            minFireDuration = baseMinFireDuration / attackSpeedStat;
            PlayAnimation("Gesture, Override", animName, "M2", duration);
            BaseSecondarySkillCast(0.05f);
            AkSoundEngine.PostEvent(DBZUtils.Sounds.Play_DBZ_Common_DeathBeam_Charge, gameObject);
            
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // The aim ray is refreshed every tick so skillBehaviour follows the current aim.
            if (skillBehaviour)
                skillBehaviour.aimRay = GetAimRay();

            AdjustModelForwardAimVector();

            // The inventory check guards the item count used in the damage formula. The flag is
            // set on every peer, so the fire sound plays only once.
            if (characterBody.inventory && fixedAge >= minFireDuration && !fireProjectile)
            {
                AkSoundEngine.PostEvent(DBZUtils.Sounds.Play_DBZ_Common_DeathBeam_Fire, gameObject);
                fireProjectile = true;
                // Damage is multiplied by the SecondarySkillMagazine count clamped to 1–99. With 0
                // items the multiplier is 1, and with 3 items and 12 base damage the shot deals
                // 36. The projectile speed is 40.
                if (isAuthority)
                    ProjectileManager.instance.FireProjectile(projectilePrefab, FindModelChild("fingerMuzzle").position,
                    RoR2.Util.QuaternionSafeLookRotation(GetAimRay().direction),
                    gameObject,
                    characterBody.damage * damageCoefficient * Mathf.Clamp(characterBody.inventory.GetItemCount(RoR2Content.Items.SecondarySkillMagazine), 1, 99),
                    40f,
                    RoR2.Util.CheckRoll(characterBody.crit, characterBody.master));
            }
        

            if (fixedAge >= duration  && isAuthority)
            {
                // The early return ends this tick once the state has handed over.
                outer.SetNextStateToMain();
                return;
            }

        }

        public override void OnExit()
        {
            base.OnExit();
            BaseSkillEnd();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }

    internal class SecondaryAlt : Secondary
    {
        /// <summary>
        /// The fields must change before base.OnEnter, because Secondary.OnEnter computes the
        /// timings from them. At attack speed 1 this gives a 1.4 s state that fires at 0.3 s.
        /// </summary>
        public override void OnEnter()
        {
            //override values here
            projectilePrefab = DBZUtils.Prefabs.deathBeamProjectilePierce;
            baseDuration = 1.4f;
            damageCoefficient = 1.2f;
            baseMinFireDuration = 0.300f;
            animName = "DeathBeam";
            base.OnEnter();
        }
    }

    // SPECIAL SKILL CLASSES
    internal class Special : BaseDBZSkillState
    {
        /// <summary>
        /// This fixed length is not scaled by attack speed.
        /// </summary>
        private float duration = 3;
        public override void OnEnter()
        {
            base.OnEnter();
            
            PlayAnimation("FullBody, Override", "DeathBall", "Special", duration);
            BaseSpecialSkillCast();

            if (skillBehaviour)
                skillBehaviour.aimRay = GetAimRay();
            AdjustModelForwardAimVector();

            // Reset bools to false, so that the effects only spawn once each time the ability is done.
            if (eventBehaviour)
            {
                eventBehaviour.sphereScale = false;
                eventBehaviour.fireSphere = false;
            }

            CameraZoomOut();

            // The buff is added on the server only. OnExit removes it under the same check, so the
            // two calls stay paired.
            if (NetworkServer.active) characterBody.AddBuff(DBZUtils.Prefabs.armorBoost);
            AkSoundEngine.PostEvent(Sounds.Play_Frieza_Skill, gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            
            // There is no return here, so the firing check below still runs on this tick.
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
            }

            if (eventBehaviour && eventBehaviour.sphereScale && characterBody.inventory)
            {
                // sphereScale is set true outside this state. Clearing it before firing keeps
                // later ticks from spawning another death ball.
                eventBehaviour.sphereScale = false; // Set this to false so that the projectile fires once. THIS LINE DOES NOT CONTROL THE ANIMATION, ITS A DANGER to CHANGE
                // The death ball deals 14 times base damage at speed 2000.
                if (isAuthority)
                    ProjectileManager.instance.FireProjectile(DBZUtils.Prefabs.deathBallProjectile,
                    FindModelChild("sphereMuzzle").position,
                    RoR2.Util.QuaternionSafeLookRotation(GetAimRay().direction),
                    gameObject,
                    characterBody.damage * (14f),
                    2000f,
                    RoR2.Util.CheckRoll(characterBody.crit, characterBody.master));
            }

        }

        public override void OnExit()
        {
            base.OnExit();
            // This undoes the CameraZoomOut call made in OnEnter.
            CameraZoomIn();
            BaseSkillEnd();
            if (NetworkServer.active) characterBody.RemoveBuff(DBZUtils.Prefabs.armorBoost);
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }

    internal class SpecialAlt : BaseDBZSkillState
    {

        private float duration = 1.2f;
        public override void OnEnter()
        {
            base.OnEnter();
            BaseSpecialSkillCast();

            if (eventBehaviour)
            {
                // Clearing a fire flag left over from an earlier cast stops the slash from
                // triggering on the first tick.
                eventBehaviour.fire = false;
            }

            if (skillBehaviour)
            {
                skillBehaviour.aimRay = GetAimRay();
            }
            AdjustModelForwardAimVector();

            PlayAnimation("FullBody, Override", "DeathSlash", "Special", duration);
            AkSoundEngine.PostEvent(Sounds.Play_Frieza_Skill, gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // The direction comes from skillBehaviour.aimRay, which is only captured in OnEnter,
            // so the slash follows the aim at the moment the cast began.
            if (eventBehaviour && eventBehaviour.fire && skillBehaviour)
            {
                EffectManager.SimpleMuzzleFlash(DBZUtils.Prefabs.deathSlashSwingEffect, gameObject, "swingMuzzle", false);
                AkSoundEngine.PostEvent(DBZUtils.Sounds.Play_DBZ_Common_DeathSlash_Swing, gameObject);
                eventBehaviour.fire = false;
                // The slash deals 9 times base damage at speed 900. The muzzle flash and sound
                // above play on every peer.
                if (isAuthority)
                    ProjectileManager.instance.FireProjectile(DBZUtils.Prefabs.deathSlashProjectile, FindModelChild("fingerMuzzle").position,
                    RoR2.Util.QuaternionSafeLookRotation(skillBehaviour.aimRay.direction),
                    gameObject,
                    characterBody.damage * 9f,
                    900f,
                    RoR2.Util.CheckRoll(characterBody.crit, characterBody.master));
            }

            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
                return;
            }

        }

        public override void OnExit()
        {
            base.OnExit();
            BaseSkillEnd();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // Only states with at least Skill priority can interrupt this one.
            return InterruptPriority.Skill;
        }
    }
}
