// Stand-in for the game's own assembly (the RoR2 and EntityStates namespaces): plain types with
// only the members that the plug-in and the other stand-ins call. The host plays the game's part:
// it calls RecalculateStats, presses skills and ticks the state machines; what is fired, flashed
// and buffed is kept where the host can read it.
using System;
using System.Collections.Generic;
using System.Linq;
using EntityStates;
using R2API;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.Rendering;

namespace RoR2
{
    public enum HullClassification
    {
        Human
    }

    public class CharacterBody : MonoBehaviour
    {
        [Flags]
        public enum BodyFlags
        {
            None = 0,
            ImmuneToExecutes = 1
        }

        public string baseNameToken, subtitleNameToken;
        public BodyFlags bodyFlags;
        public bool rootMotionInMainState, wasLucky, hideCrosshair, isChampion;
        public float mainRootSpeed, sprintingSpeedMultiplier;
        public float baseMaxHealth, levelMaxHealth, baseRegen, levelRegen, baseMaxShield, levelMaxShield;
        public float baseMoveSpeed, levelMoveSpeed, baseAcceleration, baseJumpPower, levelJumpPower;
        public float baseDamage, levelDamage, baseAttackSpeed, levelAttackSpeed, baseCrit, levelCrit, baseArmor, levelArmor;
        public int baseJumpCount;
        public HullClassification hullClassification;
        public Texture portraitIcon;
        public Component currentVehicle;
        public uint skinIndex;
        public Color bodyColor;
        public Transform aimOriginTransform;

        public CharacterMaster master;
        public Inventory inventory;
        // Where the player aims, as the game's input bank holds it.
        public Vector3 aimDirection = new Vector3(0f, 0f, 1f);

        public float level = 1f;
        public float damage, crit, attackSpeed;

        private readonly Dictionary<BuffDef, int> buffCounts = new Dictionary<BuffDef, int>();

        /// <summary>
        /// The current stats: base plus per-level values, then R2API's GetStatCoefficients.
        /// </summary>
        public void RecalculateStats()
        {
            float levelsGained = level - 1f;
            damage = baseDamage + levelDamage * levelsGained;
            crit = baseCrit + levelCrit * levelsGained;
            attackSpeed = baseAttackSpeed + levelAttackSpeed * levelsGained;
            RecalculateStatsAPI.RaiseGetStatCoefficients(this);
        }

        public void AddBuff(BuffDef buffDef) => buffCounts[buffDef] = GetBuffCount(buffDef) + 1;

        public void RemoveBuff(BuffDef buffDef) => buffCounts[buffDef] = GetBuffCount(buffDef) - 1;

        public int GetBuffCount(BuffDef buffDef) => buffCounts.TryGetValue(buffDef, out int count) ? count : 0;
    }

    public class CharacterMaster : MonoBehaviour
    {
    }

    public class Inventory : MonoBehaviour
    {
        private readonly Dictionary<ItemDef, int> itemCounts = new Dictionary<ItemDef, int>();

        public void GiveItem(ItemDef itemDef, int count = 1) => itemCounts[itemDef] = GetItemCount(itemDef) + count;

        public int GetItemCount(ItemDef itemDef) => itemCounts.TryGetValue(itemDef, out int count) ? count : 0;
    }

    public class ItemDef : ScriptableObject
    {
    }

    public class BuffDef : ScriptableObject
    {
    }

    public static class RoR2Content
    {
        public static class Items
        {
            public static readonly ItemDef SecondarySkillMagazine = new ItemDef { name = "SecondarySkillMagazine" };
        }
    }

    /// <summary>
    /// Finds a child of the model by name, anywhere below it.
    /// </summary>
    public class ChildLocator : MonoBehaviour
    {
        public Transform FindChild(string childName) => Descendants(transform).FirstOrDefault(child => child.name == childName);

        private static IEnumerable<Transform> Descendants(Transform parent) =>
            parent.children.SelectMany(child => new[] { child }.Concat(Descendants(child)));
    }

    public class CharacterModel : MonoBehaviour
    {
        public RendererInfo[] baseRendererInfos;
        public bool autoPopulateLightInfos;
        public int invisibilityCount;
        public List<TemporaryOverlay> temporaryOverlays;
        public CharacterBody body;
        private SkinnedMeshRenderer mainSkinnedMeshRenderer;

        public struct RendererInfo
        {
            public Renderer renderer;
            public Material defaultMaterial;
            public ShadowCastingMode defaultShadowCastingMode;
            public bool ignoreOverlays;
        }
    }

    public class TemporaryOverlay : MonoBehaviour
    {
    }

    public class ModelSkinController : MonoBehaviour
    {
        public SkinDef[] skins;
    }

    public class SkinDef : ScriptableObject
    {
        public SkinDef[] baseSkins;
        public Sprite icon;
        public string nameToken;
        public GameObject rootObject;
        public UnlockableDef unlockableDef;
        public CharacterModel.RendererInfo[] rendererInfos;
        public MeshReplacement[] meshReplacements;
        public GameObjectActivation[] gameObjectActivations;
        public ProjectileGhostReplacement[] projectileGhostReplacements;
        public MinionSkinReplacement[] minionSkinReplacements;

        public struct MeshReplacement
        {
        }

        public struct GameObjectActivation
        {
        }

        public struct ProjectileGhostReplacement
        {
        }

        public struct MinionSkinReplacement
        {
        }
    }

    public class UnlockableDef : ScriptableObject
    {
    }

    public class SurvivorDef : ScriptableObject
    {
        public GameObject bodyPrefab, displayPrefab;
        public Color primaryColor;
        public float desiredSortPosition;
        public bool hidden;
    }

    public class ModelLocator : MonoBehaviour
    {
        public Transform modelBaseTransform, modelTransform;
    }

    public class CameraTargetParams : MonoBehaviour
    {
        public CharacterCameraParams cameraParams;
    }

    public class CharacterCameraParams : ScriptableObject
    {
    }

    public class CharacterDeathBehavior : MonoBehaviour
    {
        public SerializableEntityStateType deathState;
    }

    public class SkillLocator : MonoBehaviour
    {
        public GenericSkill primary, secondary, utility, special;
    }

    public class GenericSkill : MonoBehaviour
    {
        private SkillFamily _skillFamily;

        public SkillFamily skillFamily => _skillFamily;

        // The variant in use, as the loadout picks it.
        public int variantIndex;

        public SkillDef skillDef => _skillFamily.variants[variantIndex].skillDef;

        /// <summary>
        /// What the game does when the key is pressed: the skill's activation state is set on the
        /// body's state machine of that name.
        /// </summary>
        public void ExecuteIfReady() =>
            EntityStateMachine.FindByCustomName(gameObject, skillDef.activationStateMachineName).SetNextState(skillDef.activationState.Instantiate());
    }

    public static class ViewablesCatalog
    {
        public class Node
        {
            public Node(string name, bool isFolder, Node parent)
            {
            }
        }
    }

    public class EntityStateMachine : MonoBehaviour
    {
        public string customName;
        public SerializableEntityStateType initialStateType, mainStateType;
        private EntityState nextState;

        public EntityState state { get; private set; }

        public static EntityStateMachine FindByCustomName(GameObject gameObject, string customName) =>
            gameObject.GetComponentsInChildren<EntityStateMachine>().FirstOrDefault(machine => machine.customName == customName);

        public void SetNextState(EntityState newNextState)
        {
            newNextState.outer = this;
            nextState = newNextState;
        }

        public void SetNextStateToMain() => SetNextState(mainStateType.Instantiate());

        /// <summary>
        /// One tick, as the host calls it: the state ages and runs, then the next state, if one is
        /// set, takes its place.
        /// </summary>
        public void FixedUpdate()
        {
            if (state != null)
            {
                state.fixedAge += Time.fixedDeltaTime;
                state.FixedUpdate();
            }
            if (nextState != null)
            {
                state?.OnExit();
                state = nextState;
                nextState = null;
                state.OnEnter();
            }
        }
    }

    public static class EffectManager
    {
        public static readonly List<(GameObject effectPrefab, GameObject owner, string muzzleName)> muzzleFlashes =
            new List<(GameObject, GameObject, string)>();

        public static void SimpleMuzzleFlash(GameObject effectPrefab, GameObject obj, string muzzleName, bool transmit) =>
            muzzleFlashes.Add((effectPrefab, obj, muzzleName));
    }

    public static class Util
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// The rotation that turns the forward axis onto the direction by the shortest arc.
        /// </summary>
        public static Quaternion QuaternionSafeLookRotation(Vector3 forward)
        {
            float length = (float)Math.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z);
            if (length == 0f)
                return new Quaternion(0f, 0f, 0f, 1f);
            Vector3 d = forward * (1f / length);
            float norm = (float)Math.Sqrt(d.x * d.x + d.y * d.y + (1f + d.z) * (1f + d.z));
            return norm == 0f ? new Quaternion(0f, 1f, 0f, 0f) : new Quaternion(-d.y / norm, d.x / norm, 0f, (1f + d.z) / norm);
        }

        public static bool CheckRoll(float percentChance, CharacterMaster effectOriginMaster) =>
            percentChance > 0f && random.NextDouble() * 100.0 < percentChance;
    }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        public string activationStateMachineName;
        public SerializableEntityStateType activationState;
        public int baseMaxStock, rechargeStock, requiredStock, stockToConsume;
        public float baseRechargeInterval;
        public bool beginSkillCooldownOnSkillEnd, canceledFromSprinting, fullRestockOnAssign, isCombatSkill, mustKeyPress, cancelSprintingOnActivation;
        public InterruptPriority interruptPriority;
        public Sprite icon;
        public string skillDescriptionToken, skillName, skillNameToken;
        public string[] keywordTokens;
    }

    public class SkillFamily : ScriptableObject
    {
        public Variant[] variants;

        public struct Variant
        {
            public SkillDef skillDef;
            public ViewablesCatalog.Node viewableNode;
        }
    }
}

namespace RoR2.Projectile
{
    public struct FireProjectileInfo
    {
        public GameObject projectilePrefab, owner;
        public Vector3 position;
        public Quaternion rotation;
        public float damage, force;
        public bool crit;
    }

    public class ProjectileManager
    {
        public static readonly ProjectileManager instance = new ProjectileManager();

        public readonly List<FireProjectileInfo> firedProjectiles = new List<FireProjectileInfo>();

        public void FireProjectile(GameObject prefab, Vector3 position, Quaternion rotation, GameObject owner, float damage, float force, bool crit) =>
            firedProjectiles.Add(new FireProjectileInfo
            {
                projectilePrefab = prefab,
                position = position,
                rotation = rotation,
                owner = owner,
                damage = damage,
                force = force,
                crit = crit
            });
    }
}

namespace EntityStates
{
    using RoR2;

    public enum InterruptPriority
    {
        Any,
        Skill
    }

    public struct SerializableEntityStateType
    {
        public SerializableEntityStateType(Type stateType)
        {
            this.stateType = stateType;
        }

        public Type stateType { get; }

        internal EntityState Instantiate() => (EntityState)Activator.CreateInstance(stateType);
    }

    public class EntityState
    {
        public EntityStateMachine outer;
        public float fixedAge;
        // The network authority: on unless a test turns it off.
        public bool isAuthority = true;

        protected GameObject gameObject => outer.gameObject;

        protected CharacterBody characterBody => gameObject.GetComponent<CharacterBody>();

        public virtual void OnEnter()
        {
        }

        public virtual void FixedUpdate()
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual InterruptPriority GetMinimumInterruptPriority() => InterruptPriority.Any;

        protected void PlayAnimation(string layerName, string animationStateName, string playbackRateParam, float duration)
        {
        }

        protected Transform FindModelChild(string childName) =>
            gameObject.GetComponent<ModelLocator>().modelTransform.GetComponent<ChildLocator>().FindChild(childName);
    }

    public class BaseState : EntityState
    {
        protected float attackSpeedStat = 1f;

        public override void OnEnter()
        {
            base.OnEnter();
            attackSpeedStat = characterBody.attackSpeed;
        }

        protected Ray GetAimRay() => new Ray(characterBody.aimOriginTransform.position, characterBody.aimDirection);
    }

    public class BaseSkillState : BaseState
    {
    }

    // The main state of a machine that runs nothing else.
    public class Idle : EntityState
    {
    }
}

namespace EntityStates.Commando
{
    public class DeathState : EntityState
    {
    }
}
