// Stand-in for DBZUtils, the maker's shared library mod: a small working replacement of the
// members that the plug-in calls. It builds and registers survivor bodies and keeps the shared
// prefabs, sounds and survivor catalog; its ki, camera and turning rules are not shown by any
// caller, so its skill-state helpers are plain and let the state go on.
using System.Collections.Generic;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using EntityStates;
using RoR2;
using RoR2.Skills;
using UnityEngine;

namespace DBZUtils
{
    [BepInPlugin("com.Garterio.DBZUtils", "DBZUtils", "1.0.0")]
    public class MainPlugin : BaseUnityPlugin
    {
        public static List<GameObject> survivorSceneProps = new List<GameObject>();
    }

    public static class Prefabs
    {
        public static GameObject deathBeamProjectile = new GameObject("deathBeamProjectile");
        public static GameObject deathBeamProjectilePierce = new GameObject("deathBeamProjectilePierce");
        public static GameObject deathBallProjectile = new GameObject("deathBallProjectile");
        public static GameObject deathSlashProjectile = new GameObject("deathSlashProjectile");
        public static GameObject deathSlashSwingEffect = new GameObject("deathSlashSwingEffect");
        public static BuffDef armorBoost = new BuffDef { name = "armorBoost" };
    }

    /// <summary>
    /// Wwise event IDs of the shared sound bank: the 32-bit FNV-1 hash of the lower-case event
    /// name, as the sound engine derives them.
    /// </summary>
    public static class Sounds
    {
        public static readonly uint Play_DBZ_Common_DeathBeam_Charge = 1205638963u;
        public static readonly uint Play_DBZ_Common_DeathBeam_Fire = 1760809099u;
        public static readonly uint Play_DBZ_Common_DeathSlash_Swing = 1817083667u;
    }

    public static class DBZSurvivors
    {
        // The registered survivors, in the order they were set up.
        public static readonly List<SurvivorDef> survivorDefs = new List<SurvivorDef>();

        /// <summary>
        /// Builds a body prefab named name + "Body" around the model and registers it with a new
        /// survivor def.
        /// </summary>
        public static CharacterBody SetupNewDBZSurvivor(GameObject model, string name, ref SurvivorDef survivorDef)
        {
            GameObject prefab = new GameObject(name + "Body");
            Transform modelBase = new GameObject("ModelBase").transform;
            modelBase.parent = prefab.transform;
            model.transform.parent = modelBase;
            model.AddComponent<AnimationEventBehaviour>();
            ModelLocator modelLocator = prefab.AddComponent<ModelLocator>();
            modelLocator.modelBaseTransform = modelBase;
            modelLocator.modelTransform = model.transform;

            CharacterBody body = prefab.AddComponent<CharacterBody>();
            body.aimOriginTransform = new GameObject("AimOrigin").transform;
            body.aimOriginTransform.parent = prefab.transform;
            prefab.AddComponent<KiBehaviour>();
            prefab.AddComponent<DBZSkillBehaviour>();
            prefab.AddComponent<SkillLocator>();
            prefab.AddComponent<CharacterDeathBehavior>();
            prefab.AddComponent<CameraTargetParams>();
            // The body's own machine comes first, so that GetComponent finds it.
            foreach (string machineName in new[] { "Body", "Weapon", "Slide", "NoMovement" })
            {
                EntityStateMachine machine = prefab.AddComponent<EntityStateMachine>();
                machine.customName = machineName;
                machine.mainStateType = new SerializableEntityStateType(machineName == "Body" ? typeof(DBZCharacterMain) : typeof(Idle));
            }

            survivorDef = ScriptableObject.CreateInstance<SurvivorDef>();
            survivorDef.bodyPrefab = prefab;
            survivorDefs.Add(survivorDef);
            return body;
        }
    }

    public static class DBZSurvivorCatalog
    {
        public static readonly Dictionary<string, DBZSurvivorDef> dbzSurvivorDefs = new Dictionary<string, DBZSurvivorDef>();

        public static void AddDBZSurvivorDef(string nameToken, DBZSurvivorDef survivorDef) => dbzSurvivorDefs[nameToken] = survivorDef;
    }

    public class DBZSurvivorDef : ScriptableObject
    {
        public enum VFXColor
        {
            Purple,
            Blue,
            Red
        }

        public uint attackVO, bossEncounterVO, bossKillVO, heavyHitVO, killVO, lightHitVO, skillVO, deathVO, powerupVO;
        public VFXColor vfxColor;
        public ConfigFile config;
        public SkillDef powerupSkill;
        public List<string> powerupBodyList;
        public PowerupMemory memory;

        public class PowerupMemory
        {
            public float spentKiCoefficient, baseKillCoefficient, regularKillCoefficient, eliteKillCoefficient, bossKillCoefficient;
            public float baseItemCoefficient, whiteItemCoefficient, greenItemCoefficient, bossItemCoefficient, redItemCoefficient;
            public float lunarItemMaxCoefficient, moddedTierItemCoefficient, baseDamageDealtCoefficient, baseDamageTakenCoefficient;
            public int requiredKillsForBonus;
            public float bonusBasedOnRequiredKills;
        }
    }

    public class KiBehaviour : MonoBehaviour
    {
        public bool hasPowerup, passiveRegen;
        public float maxKiValue = 1f;
        public float passiveRegenValue = 0.02f;
    }

    public class DBZSkillBehaviour : MonoBehaviour
    {
        public float baseSecondaryCost;
        public Ray aimRay;
    }

    public class SkillSwitchBehaviour : MonoBehaviour
    {
        public List<SkillDef> specialSkillDefList;
    }

    public class DBZSkillDef : SkillDef
    {
    }

    /// <summary>
    /// On the model: the animations' events set these flags, and the skill states clear them.
    /// </summary>
    public class AnimationEventBehaviour : MonoBehaviour
    {
        public bool sphereScale, fireSphere, fire;
    }

    public static class Utils
    {
        public static void SetupRagdoll(GameObject model)
        {
        }

        public static Material InstantiateMaterial(Color color, Texture tex, Color emission, float emissionPower, Texture normalMap, float normalStrength) =>
            new Material { color = color, mainTexture = tex };

        public static ConfigFile CreateConfig(CharacterBody body) => new ConfigFile(Path.Combine(Paths.ConfigPath, body.name + ".cfg"), true);

        public static GameObject RemoveDither(GameObject model, string name)
        {
            GameObject display = Object.Instantiate(model);
            display.name = name;
            return display;
        }

        public static GameObject CreateHitbox(string name, Transform parent, Vector3 size)
        {
            GameObject hitbox = new GameObject(name);
            hitbox.transform.parent = parent;
            hitbox.transform.localScale = size;
            return hitbox;
        }
    }

    public class BaseDBZSkillState : BaseSkillState
    {
        protected DBZSkillBehaviour skillBehaviour => gameObject.GetComponent<DBZSkillBehaviour>();

        protected AnimationEventBehaviour eventBehaviour =>
            gameObject.GetComponent<ModelLocator>().modelTransform.GetComponent<AnimationEventBehaviour>();

        protected void BaseSecondarySkillCast(float kiCost)
        {
        }

        protected void BaseSpecialSkillCast()
        {
        }

        protected void BaseSkillEnd()
        {
        }

        protected void AdjustModelForwardAimVector()
        {
        }

        protected void CameraZoomOut()
        {
        }

        protected void CameraZoomIn()
        {
        }
    }

    public class DBZCharacterMain : BaseState
    {
    }

    public class DBZMeleeSkillState : BaseDBZSkillState
    {
    }

    public class BaseKiState : BaseDBZSkillState
    {
    }

    public class BasePowerupState : BaseDBZSkillState
    {
    }

    public class BasePowerupSpawnState : BaseState
    {
    }
}
