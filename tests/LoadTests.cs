/*
 * Checks what the one load of the plug-in through Host leaves behind: the states, skills and
 * tokens registered in the R2API registries, one survivor, config file and config object per form,
 * and the stats, flags, skins, powerup links, skill families and hitbox set on each body prefab.
 * Most tests only read this shared state. The last test also sets the Black form prefab's level
 * and recalculates its stats, so the prefab is left at level 10.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DBZUtils;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

namespace Frieza.Tests
{
    public class LoadTests
    {
        /// <summary>
        /// The order is relied on. The base form comes first, so Skip(1) leaves only the forms, and
        /// Golden's powerup list is compared with this exact sequence. Each name plus ".cfg" is
        /// also the expected config file name.
        /// </summary>
        private static readonly string[] BodyNames =
        {
            "FriezaBody", "Frieza (2nd Form)Body", "Frieza (3rd Form)Body", "Frieza (Final Form)Body",
            "Frieza (Full Power)Body", "Frieza (Golden)Body", "Frieza (Black)Body"
        };

        [Fact]
        public void Awake_registers_states_skills_tokens_and_seven_survivors_each_with_its_config()
        {
            // Assert.Equal compares the sequences element by element, so the registration order of
            // these five states is checked as well.
            Assert.Equal(new[] { typeof(Secondary), typeof(SecondaryAlt), typeof(Special), typeof(SpecialAlt), typeof(CharacterMain) },
                ContentAddition.entityStates);
            // The shared powerup skill, then six skills and five families a form.
            Assert.Equal(1 + 7 * 6, ContentAddition.skillDefs.Count);
            // 7 * 5 = 35 families.
            Assert.Equal(7 * 5, ContentAddition.skillFamilies.Count);

            SkillDef powerup = Host.DBZSurvivor("FriezaBody").powerupSkill;
            Assert.Equal("Suppression", LanguageAPI.texts[powerup.skillNameToken]);
            Assert.Equal("Achieve your new form.", LanguageAPI.texts[powerup.skillDescriptionToken]);

            // The seven name-token keys are compared in this order.
            Assert.Equal(new[] { "FRIEZA", "FRIEZA2", "FRIEZA3", "FRIEZA4", "FRIEZA5", "FRIEZA4G", "FRIEZA4B" }.Select(key => key + "_NAME"),
                DBZSurvivorCatalog.dbzSurvivorDefs.Keys);
            // Both sides are sorted, so the order in which files are created does not matter. The
            // 2nd form's file, written by Host before the load, must be among them and must not be
            // duplicated.
            Assert.Equal(BodyNames.Select(name => name + ".cfg").OrderBy(name => name),
                Directory.GetFiles(Host.ConfigPath).Select(Path.GetFileName).OrderBy(name => name));
            // All seven forms share one powerup SkillDef instance, yet the next check requires
            // seven distinct config objects.
            Assert.All(BodyNames, name => Assert.Same(powerup, Host.DBZSurvivor(name).powerupSkill));
            Assert.Equal(7, DBZSurvivorCatalog.dbzSurvivorDefs.Values.Select(def => def.config).Distinct().Count());
        }

        [Fact]
        public void Base_form_has_its_stats_sort_position_skin_and_is_the_only_scene_prop()
        {
            CharacterBody body = Host.Body("FriezaBody");
            // These base values feed the arithmetic in the later checks. For example, Full Power's
            // 550, 60 and 100 are 110, 12 and 20 each times 5.
            Assert.Equal((110f, 33f, 12f, 2.4f, 1f, 20f), (body.baseMaxHealth, body.levelMaxHealth, body.baseDamage, body.levelDamage, body.baseCrit, body.baseArmor));
            Assert.Equal(CharacterBody.BodyFlags.ImmuneToExecutes, body.bodyFlags);
            Assert.Equal(typeof(CharacterMain), body.GetComponent<EntityStateMachine>().mainStateType.stateType);
            Assert.Equal(13f, Host.Survivor("FriezaBody").desiredSortPosition);
            Assert.Equal("FriezaDisplay", Host.Survivor("FriezaBody").displayPrefab.name);

            Transform model = body.GetComponent<ModelLocator>().modelTransform;
            CharacterModel.RendererInfo[] infos = model.GetComponent<ModelSkinController>().skins.Single().rendererInfos;
            CharacterModel.RendererInfo outline = infos.Single(info => info.renderer.name == "outline");
            // The outline renderer keeps its own material as the default, with shadows off and
            // overlays ignored.
            Assert.Same(outline.renderer.material, outline.defaultMaterial);
            Assert.Equal((ShadowCastingMode.Off, true), (outline.defaultShadowCastingMode, outline.ignoreOverlays));
            CharacterModel.RendererInfo skin = infos.Single(info => info.renderer.name == "body");
            // The body renderer's default material is a different object that shares the same main
            // texture.
            Assert.NotSame(skin.renderer.material, skin.defaultMaterial);
            Assert.Same(skin.renderer.material.mainTexture, skin.defaultMaterial.mainTexture);
            Assert.Equal((ShadowCastingMode.On, false), (skin.defaultShadowCastingMode, skin.ignoreOverlays));

            // Only the base form adds a scene prop.
            Assert.Equal("Frieza", Assert.Single(DBZUtils.MainPlugin.survivorSceneProps).name);
        }

        [Fact]
        public void Forms_scale_by_their_config_multiplier_end_with_Black_and_stay_hidden_unless_configured()
        {
            CharacterBody fullPower = Host.Body("Frieza (Full Power)Body");
            Assert.Equal((550f, 60f, 100f, 5f), (fullPower.baseMaxHealth, fullPower.baseDamage, fullPower.baseArmor, fullPower.GetComponent<KiBehaviour>().maxKiValue));
            Assert.Equal(typeof(BasePowerupSpawnState), fullPower.GetComponent<EntityStateMachine>().initialStateType.stateType);
            // Written in the file before the load, the multiplier 2.5 wins over the default 2.
            Assert.Equal((275f, 30f), (Host.Body("Frieza (2nd Form)Body").baseMaxHealth, Host.Body("Frieza (2nd Form)Body").baseDamage));

            // Skip(1) leaves out the base form. Every other form is expected to be hidden except
            // the 2nd, whose file said Hidden = false.
            Assert.Equal(BodyNames.Skip(1).Select(name => name != "Frieza (2nd Form)Body"), BodyNames.Skip(1).Select(name => Host.Survivor(name).hidden));
            // Colors follow BodyNames by position: Golden is Blue, Black is Red, and the rest are
            // Purple.
            Assert.Equal(new[] { "Purple", "Purple", "Purple", "Purple", "Purple", "Blue", "Red" }, BodyNames.Select(name => Host.DBZSurvivor(name).vfxColor.ToString()));
            // Black is the only form without a powerup, and it has no powerup body list. Golden's
            // list names all seven bodies in BodyNames order.
            Assert.Equal(BodyNames.Select(name => name != "Frieza (Black)Body"), BodyNames.Select(name => Host.Body(name).GetComponent<KiBehaviour>().hasPowerup));
            Assert.Null(Host.DBZSurvivor("Frieza (Black)Body").powerupBodyList);
            Assert.Equal(BodyNames, Host.DBZSurvivor("Frieza (Golden)Body").powerupBodyList);
        }

        [Fact]
        public void Skills_are_wired_into_families_the_special_switch_and_the_Punch_hitbox()
        {
            CharacterBody body = Host.Body("Frieza (3rd Form)Body");
            // The secondary family's variants are compared in order. The specials are not read
            // from a family but from the SkillSwitchBehaviour list.
            Assert.Equal(new[] { typeof(Secondary), typeof(SecondaryAlt) },
                body.GetComponent<SkillLocator>().secondary.skillFamily.variants.Select(variant => variant.skillDef.activationState.stateType));
            Assert.Equal(new[] { typeof(Special), typeof(SpecialAlt) },
                body.GetComponent<SkillSwitchBehaviour>().specialSkillDefList.Select(skillDef => skillDef.activationState.stateType));

            Transform model = body.GetComponent<ModelLocator>().modelTransform;
            Transform punch = model.GetComponent<ChildLocator>().FindChild("Punch");
            // The Punch hitbox hangs directly under the model root, and its scale and position are
            // compared exactly.
            Assert.Same(model, punch.parent);
            Assert.Equal((new Vector3(5.5f, 5.5f, 5.8f), new Vector3(0f, 1.3f, 1f)), (punch.localScale, punch.localPosition));
        }

        [Fact]
        public void Stat_hook_is_subscribed_once_and_runs_in_each_recalculation()
        {
            CharacterBody body = Host.Body("Frieza (Black)Body");
            // The private static delegate field behind the event is read by reflection. A single
            // invocation entry shows the handler was added once, even though seven forms were
            // built.
            Delegate hooks = (Delegate)typeof(RecalculateStatsAPI).GetField("GetStatCoefficients", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            MethodInfo handler = Assert.Single(hooks.GetInvocationList()).Method;
            Assert.Equal(typeof(Hook).GetMethod(nameof(Hook.RecalculateStatsAPI_GetStatCoefficients), BindingFlags.Static | BindingFlags.NonPublic), handler);

            // At level 10 there are 9 levels of growth: 12 + 9 × 2.4 = 33.6, and 7 × 33.6 = 235.2,
            // compared to 3 decimal places.
            body.level = 10f;
            body.RecalculateStats();
            // The empty hook leaves the stats at base plus per-level values.
            Assert.Equal(7f * (12f + 9f * 2.4f), body.damage, 3);
        }
    }
}
