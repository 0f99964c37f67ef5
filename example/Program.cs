// The host's part, on the stand-ins: what the BepInEx loader and the game do around the plug-in.
// It loads the plug-in, prints each registered survivor, then puts the body named on the command
// line (default FriezaBody) in play and presses each of its skill variants in turn.
using System;
using System.IO;
using System.Linq;
using BepInEx;
using DBZUtils;
using R2API;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

Paths.ConfigPath = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
NetworkServer.active = true;
GameObject loader = new GameObject("BepInEx_Manager");
loader.AddComponent<DBZUtils.MainPlugin>();
loader.AddComponent<Frieza.MainPlugin>();

foreach (SurvivorDef survivor in DBZSurvivors.survivorDefs)
{
    CharacterBody body = survivor.bodyPrefab.GetComponent<CharacterBody>();
    DBZSurvivorDef dbzSurvivor = DBZSurvivorCatalog.dbzSurvivorDefs[body.baseNameToken];
    Console.WriteLine($"{body.baseNameToken} \"{LanguageAPI.texts[body.baseNameToken]}\": hidden {survivor.hidden}, sort {survivor.desiredSortPosition}, " +
        $"health {body.baseMaxHealth}, damage {body.baseDamage}, crit {body.baseCrit}, armor {body.baseArmor}, " +
        $"max ki {body.GetComponent<KiBehaviour>().maxKiValue}, {dbzSurvivor.vfxColor}, " +
        $"powerups [{(dbzSurvivor.powerupBodyList == null ? "none" : string.Join(", ", dbzSurvivor.powerupBodyList))}]");
}

string bodyName = args.Length > 0 ? args[0] : "FriezaBody";
CharacterBody player = DBZSurvivors.survivorDefs.Select(s => s.bodyPrefab.GetComponent<CharacterBody>()).Single(b => b.name == bodyName);
GameObject master = new GameObject(bodyName.Replace("Body", "Master"));
player.master = master.AddComponent<CharacterMaster>();
player.inventory = master.AddComponent<Inventory>();
player.RecalculateStats();
Console.WriteLine($"\n{bodyName} in play: damage {player.damage}, crit {player.crit}, attack speed {player.attackSpeed}");

AnimationEventBehaviour events = player.GetComponent<ModelLocator>().modelTransform.GetComponent<AnimationEventBehaviour>();
SkillLocator skills = player.GetComponent<SkillLocator>();
GenericSkill altSpecial = player.gameObject.GetComponentsInChildren<GenericSkill>().Last();
foreach (GenericSkill skill in new[] { skills.secondary, skills.special, altSpecial })
{
    for (skill.variantIndex = 0; skill.variantIndex < skill.skillFamily.variants.Length; skill.variantIndex++)
    {
        ProjectileManager.instance.firedProjectiles.Clear();
        AkSoundEngine.postedEvents.Clear();
        EffectManager.muzzleFlashes.Clear();
        EntityStateMachine machine = EntityStateMachine.FindByCustomName(player.gameObject, skill.skillDef.activationStateMachineName);
        skill.ExecuteIfReady();
        int ticks = 0, buffs = 0;
        EntityStates.EntityState state = null;
        do
        {
            machine.FixedUpdate();
            // The animation's event, once during the state.
            if (++ticks == 10)
                events.sphereScale = events.fireSphere = events.fire = true;
            if (ticks == 1)
                state = machine.state;
            buffs = Math.Max(buffs, player.GetBuffCount(DBZUtils.Prefabs.armorBoost));
        }
        while (machine.state.GetType() != machine.mainStateType.stateType);

        Console.WriteLine($"{skill.skillDef.skillNameToken} ({state.GetType().Name} on {machine.customName}, over at {state.fixedAge:0.00} s): " +
            $"sounds [{string.Join(", ", AkSoundEngine.postedEvents.Select(e => e.eventId))}], " +
            $"effects [{string.Join(", ", EffectManager.muzzleFlashes.Select(e => $"{e.effectPrefab.name} at {e.muzzleName}"))}], " +
            $"armorBoost held {buffs}");
        foreach (FireProjectileInfo projectile in ProjectileManager.instance.firedProjectiles)
            Console.WriteLine($"  projectile {projectile.projectilePrefab.name}: damage {projectile.damage}, force {projectile.force}, crit {projectile.crit}");
    }
}
