/*
 * Builds one base playable character and six transformed variants from models in the mod's asset
 * bundle, and registers them with the game when the plugin loads. Awake fixes the order: assets
 * and prefabs first, then entity states and the shared powerup skill, then the base survivor, each
 * variant, and finally the hooks. CreateSurvivor and CreatePowerupSurvivor follow the same
 * pipeline. Each attaches a CharacterModel, builds the body through DBZSurvivors, sets its stats,
 * fills a DBZSurvivorDef and registers it under the body's name token, then adds a default skin,
 * language tokens, skills and a punch hitbox. The static powerupSkillDef and powerupBodyList are
 * shared by every survivor def built here.
 */
using BepInEx;
using BepInEx.Configuration;
using DBZUtils;
using EntityStates;
using R2API;
using R2API.Utils;
using RoR2;
using RoR2.Skills;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Frieza
{
	//Idk what these can mean, but they're cool
	[BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
	[BepInDependency("com.Garterio.DBZUtils", BepInDependency.DependencyFlags.HardDependency)]

	//This is the main declaration for our mod. MODUID is the unique indentifier of this mod. MODNAME is the name players will recognize this mod as. VERSION is the version of this mod.
	[BepInPlugin(MODUID, MODNAME, VERSION)]

	//This is a security feature for what mods can clientside mods can interact with. Soft/Hard depending on your mod
	[NetworkCompatibility(CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.EveryoneNeedSameModVersion)]

	//Chungus lines for plugin declaration
	public class MainPlugin : BaseUnityPlugin
	{
		//Seen before in the [BepInPlugin] part above
		public const string MODUID = "com.GarterioFrieza";
		public const string MODNAME = "Frieza";
		public const string VERSION = "1.0.0";

		//Stating the name of the character, so we don't need to write it out everytime
		public const string SURVIVORNAME = "Frieza";
		public const string SURVIVORNAMEKEY = "FRIEZA";

		//Same here, just replace it with the name of your character
		public const string SURVIVORNAME2 = "Frieza (2nd Form)";
		/// <summary>
		/// Each display name also acts as a case label in CreatePowerupSurvivor's switch. It is
		/// also the prefix of the body name ("Frieza (2nd Form)Body"), so it must keep matching its
		/// entry in powerupBodyList.
		/// </summary>
		public const string SURVIVORNAMEKEY2 = "FRIEZA2";

		public const string SURVIVORNAME3 = "Frieza (3rd Form)";
		public const string SURVIVORNAMEKEY3 = "FRIEZA3";

		public const string SURVIVORNAME4 = "Frieza (Final Form)";
		public const string SURVIVORNAMEKEY4 = "FRIEZA4";

		public const string SURVIVORNAME5 = "Frieza (Full Power)";
		public const string SURVIVORNAMEKEY5 = "FRIEZA5";

		public const string SURVIVORNAME4G = "Frieza (Golden)";
		public const string SURVIVORNAMEKEY4G = "FRIEZA4G";

		public const string SURVIVORNAME4B = "Frieza (Black)";
		public const string SURVIVORNAMEKEY4B = "FRIEZA4B";


		/// <summary>
		/// Assigned once in RegisterStates and copied into every DBZSurvivorDef. A survivor built
		/// before RegisterStates runs would receive null here.
		/// </summary>
		private static SkillDef powerupSkillDef;
		/// <summary>
		/// Holds the body names in the order the forms are created. Each entry is a survivor name
		/// plus "Body", which is exactly what CreateSurvivor and CreatePowerupSurvivor write into
		/// body.name. Every def shares this one list instance, except the Black form, which sets
		/// its reference to null.
		/// </summary>
		private static List<string> powerupBodyList = new List<string> 
		{
			"FriezaBody", 
			"Frieza (2nd Form)Body",
			"Frieza (3rd Form)Body", 
			"Frieza (Final Form)Body", 
			"Frieza (Full Power)Body", 
			"Frieza (Golden)Body", 
			"Frieza (Black)Body"
		};

		//This function is run before all mods are finished loading.
		void Awake()
		{
			Assets.PopulateAssets();  //First function to run
			Prefabs.CreatePrefabs();  //Creates our body instances and set them up with their models
			// This must run before both survivor builders, because they copy the powerupSkillDef
			// that RegisterStates creates.
			RegisterStates();         //Register our custom entity states
			CreateSurvivor();         //Create our survivor

			//Name of Survivor Powerup Model
			CreatePowerupSurvivor("fr2", SURVIVORNAME2, SURVIVORNAMEKEY2, 2f);
			CreatePowerupSurvivor("fr3", SURVIVORNAME3, SURVIVORNAMEKEY3, 3f);
			CreatePowerupSurvivor("fr4", SURVIVORNAME4, SURVIVORNAMEKEY4, 4f);
			CreatePowerupSurvivor("fr5", SURVIVORNAME5, SURVIVORNAMEKEY5, 5f);
			// Golden and Black get default multipliers of 6 and 7, above Full Power's 5. The value
			// passed here is only the default for a config entry, so a user can override it.
			CreatePowerupSurvivor("fr4G", SURVIVORNAME4G, SURVIVORNAMEKEY4G, 6f);
			CreatePowerupSurvivor("fr4B", SURVIVORNAME4B, SURVIVORNAMEKEY4B, 7f);

			// Runs only after all seven survivor defs are in DBZSurvivorCatalog.
			Hook.Hooks();              //Run several methods 
		}

		/// <summary>
		/// Builds the base form from the "frieza" model. Its stats are unscaled and it keeps its
		/// default initial state. It stays visible in character select with a fixed sort position,
		/// and it is the only form that adds a clone to DBZUtils' scene prop list.
		/// </summary>
		internal static void CreateSurvivor()
		{
			//Actual body name in AssetStudio
			GameObject frieza = Assets.MainAssetBundle.LoadAsset<GameObject>("frieza");

			Utils.SetupRagdoll(frieza);

			//actual survivor creation
			SurvivorDef tempSurvivorDef = null;
			
			ChildLocator childLocator = frieza.GetComponent<ChildLocator>();
			// The model must carry a ChildLocator with a child named "base", or this line throws.
			// That child is shifted by 0.3 on x and -0.3 on z relative to its parent.
			childLocator.FindChild("base").localPosition = new Vector3(.3f, 0f, -.3f);

			CharacterModel charModel = frieza.AddComponent<CharacterModel>();

			// GetComponentsInChildren skips inactive objects by default, so only active meshes are
			// collected. meshList[0] later becomes the main renderer, so the model needs at least
			// one mesh.
			SkinnedMeshRenderer[] meshList = frieza.GetComponentsInChildren<SkinnedMeshRenderer>();
			List<CharacterModel.RendererInfo> rendererInfoList = new List<CharacterModel.RendererInfo>();

			for (int i = 0; i < meshList.Length; i++)
			{
				CharacterModel.RendererInfo info = new CharacterModel.RendererInfo();

				string name = meshList[i].gameObject.name;

				// The outline and head_parts renderers keep their bundled material, cast no shadow
				// and ignore overlays. Every other renderer gets a new material from
				// Utils.InstantiateMaterial, built from its current color and _MainTex texture.
				if (name != "outline" && name != "head_parts")
				{
					info = new CharacterModel.RendererInfo()
					{
						renderer = meshList[i],
						defaultMaterial = Utils.InstantiateMaterial(meshList[i].material.color, meshList[i].material.GetTexture("_MainTex"), Color.black, 0f, null, 1f),
						defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
						ignoreOverlays = false
					};
				}            
				else
				{
					info = new CharacterModel.RendererInfo()
					{
						renderer = meshList[i],
						defaultMaterial = meshList[i].material,
						defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off,
						ignoreOverlays = true
					};
				}

				rendererInfoList.Add(info);
			}

			// Produces one entry per collected mesh, in the same order as meshList. The default
			// skin below reuses this same array.
			charModel.baseRendererInfos = rendererInfoList.ToArray();
			charModel.autoPopulateLightInfos = true;
			charModel.invisibilityCount = 0;
			charModel.temporaryOverlays = new List<TemporaryOverlay>();

			// Writes the field by name through reflection, pointing it at the first mesh found.
			Reflection.SetFieldValue(charModel, "mainSkinnedMeshRenderer", meshList[0]);

			ModelSkinController skinController = frieza.AddComponent<ModelSkinController>();

			LanguageAPI.Add("FRIEZABODY_DEFAULT_SKIN_NAME", "Default");
			// This empty array is only a placeholder. The real default skin is assigned near the
			// end, once the renderer infos and the body exist.
			skinController.skins = new SkinDef[] { };

			// Creates the body and fills tempSurvivorDef through the ref parameter. The later
			// edits to tempSurvivorDef (colour, display prefab, sort position) depend on it being
			// set. The GetComponent calls below also assume this body carries KiBehaviour,
			// DBZSkillBehaviour, EntityStateMachine and CharacterDeathBehavior.
			CharacterBody body = DBZSurvivors.SetupNewDBZSurvivor(frieza, "Frieza", ref tempSurvivorDef);
			// Must equal "FriezaBody", the first entry of powerupBodyList.
			body.name = "FriezaBody";
			// This token is also the key used to register the survivor def in DBZSurvivorCatalog,
			// and it is the token filled with a display name further down.
			body.baseNameToken = "FRIEZA_NAME";
			body.subtitleNameToken = "FRIEZA_SUBTITLE";
			body.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
			body.rootMotionInMainState = false;
			body.mainRootSpeed = 0;
			// The level fields add per level on top of the base, so health at level 3 is 110 + 33
			// * 2 = 176.
			body.baseMaxHealth = 110;
			body.levelMaxHealth = 33f;
			body.baseRegen = 1.5f;
			body.levelRegen = .2f;
			body.baseMaxShield = 0;
			body.levelMaxShield = 0;
			body.baseMoveSpeed = 7;
			body.levelMoveSpeed = 0;
			body.baseAcceleration = 110;
			body.baseJumpPower = 15;
			body.levelJumpPower = 0;
			body.baseDamage = 12;
			body.levelDamage = 2.4f;
			body.baseAttackSpeed = 1;
			body.levelAttackSpeed = 0;
			body.baseCrit = 1;
			body.levelCrit = 0;
			body.baseArmor = 20;
			body.levelArmor = 0;
			body.baseJumpCount = 1;
			body.sprintingSpeedMultiplier = 1.45f;
			body.wasLucky = false;
			body.hideCrosshair = false;
			body.hullClassification = HullClassification.Human;
			body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait").texture;
			body.isChampion = false;
			body.currentVehicle = null;
			body.skinIndex = 0u;
			body.bodyColor = new Color(.63922f, .72157f, .09804f);
			// Raises the aim origin one unit above its parent.
			body.aimOriginTransform.localPosition = new Vector3(0, 1, 0);
			charModel.body = body;
			// Uses the same 1.7 scale as the Final, Golden and Black forms.
			frieza.transform.localScale = Vector3.one * 1.7f;

			// Lifts the model base's first child 1.5 units, the offset that goes with the 1.7
			// scale. The variants pair 2.5 with 2.2 and 1.85 with 1.7.
			body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 1.5f, 0);

			// Every Bind below reads .Value once, so each setting is copied into the def at load.
			// Editing the config file later does not change a def that was already built.
			ConfigFile charConfig = Utils.CreateConfig(body);

			KiBehaviour kiBehaviour = body.GetComponent<KiBehaviour>();
			// The base form keeps KiBehaviour's existing max ki and regen amount and only switches
			// passive regen on. The variants overwrite both values with scaled ones.
			kiBehaviour.hasPowerup = true;
			body.GetComponent<KiBehaviour>().passiveRegen = true;
			// Every form sets the same secondary cost; the stat multiplier never scales it.
			body.GetComponent<DBZSkillBehaviour>().baseSecondaryCost = .05f;
			

			// Collects the form's voice lines, VFX colour, config, powerup skill and powerup
			// tuning into one def, which is then registered in the catalog.
			DBZSurvivorDef dbzSurvivorDef = ScriptableObject.CreateInstance<DBZSurvivorDef>();
			dbzSurvivorDef.attackVO = Sounds.Play_Frieza_ATK;
			dbzSurvivorDef.bossEncounterVO = Sounds.Play_Frieza_Encounter;
			dbzSurvivorDef.bossKillVO = Sounds.Play_Frieza_BossKill;
			dbzSurvivorDef.heavyHitVO = Sounds.Play_Frieza_HeavyDMG;
			dbzSurvivorDef.killVO = Sounds.Play_Frieza_Kill;
			dbzSurvivorDef.lightHitVO = Sounds.Play_Frieza_DMG;
			dbzSurvivorDef.skillVO = Sounds.Play_Frieza_Skill;
			dbzSurvivorDef.deathVO = Sounds.Play_Frieza_Death;
			dbzSurvivorDef.powerupVO = Sounds.Play_Frieza_Powerup;
			dbzSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Purple;
			dbzSurvivorDef.config = charConfig;			
			dbzSurvivorDef.powerupSkill = powerupSkillDef;
			dbzSurvivorDef.powerupBodyList = powerupBodyList;
			// Each coefficient is bound under its own section with the default shown. The
			// description text states the formula. For example, a regular kill with
			// baseKillCoefficient 1 and a powerupCount of 2 comes to 0.01 * 1 * 2 = 0.02.
			// requiredKillsForBonus is the only integer entry.
			dbzSurvivorDef.memory = new DBZSurvivorDef.PowerupMemory
			{
				spentKiCoefficient = charConfig.Bind("Powerup: Ki Spent", "Coefficient",
				0.0025f, "").Value,

				baseKillCoefficient = charConfig.Bind("Powerup: Base Kill", "Coefficient",
				1f, "FinalValue = xKillCoeff * baseKillCoefficient * powerupCount").Value,
				
				regularKillCoefficient = charConfig.Bind("Powerup: Regular Enemy Kill", "Coefficient",
				0.01f, "").Value,
				
				eliteKillCoefficient = charConfig.Bind("Powerup: Elite Kill", "Coefficient",
				0.02f, "").Value,
				
				bossKillCoefficient = charConfig.Bind("Powerup: Boss Kill", "Coefficient",
				0.035f, "").Value,
				
				baseItemCoefficient = charConfig.Bind("Powerup: Base Item", "Coefficient",
				1f, "FinalValue = xItemCoeff * baseItemCoefficient * powerupCount").Value,
				
				whiteItemCoefficient = charConfig.Bind("Powerup: White Item", "Coefficient",
				0.001f, "").Value,

				greenItemCoefficient = charConfig.Bind("Powerup: Green Item", "Coefficient",
				0.002f, "").Value,
				
				bossItemCoefficient = charConfig.Bind("Powerup: Boss Item", "Coefficient",
				0.003f, "").Value,

				redItemCoefficient = charConfig.Bind("Powerup: Red Item", "Coefficient",
				0.0035f, "").Value,
				
				lunarItemMaxCoefficient = charConfig.Bind("Powerup: Lunar Item Max Coefficient", "Coefficient",
				0.004f, "Random chance between 0 and this value.").Value,
				
				moddedTierItemCoefficient = charConfig.Bind("Powerup: Modded Tier Item", "Coefficient",
				0.0025f, "").Value,
				
				baseDamageDealtCoefficient = charConfig.Bind("Powerup: Damage Dealt", "Coefficient",
				0.0000005f, "FinalValue = xDamageDealt * baseDamageCoefficient * powerupCount. Item procs count towards powerup gains.").Value,
				
				baseDamageTakenCoefficient = charConfig.Bind("Powerup: Damage Taken", "Coefficient",
				0.000005f, "FinalValue = xDamageTaken * baseDamageCoefficient * powerupCount").Value,
				
				requiredKillsForBonus = charConfig.Bind("Powerup: Required Kills For Bonus Gain", "Kills",
				100, "").Value,
				
				bonusBasedOnRequiredKills = charConfig.Bind("Powerup: Bonus Based On Required Kills", "Bonus",
				0.0025f, "FinalValue = bonusBasedOnRequiredKills * powerupCount").Value 

			};


			// Registered under "FRIEZA_NAME" only after the def has every field filled in.
			DBZSurvivorCatalog.AddDBZSurvivorDef(body.baseNameToken, dbzSurvivorDef);

			// The default skin has no replacements, a fully clear icon, and no unlock requirement.
			// It reuses the model's renderer infos with frieza as its root.
			SkinDef skinDef = LoadoutAPI.CreateNewSkinDef(new LoadoutAPI.SkinDefInfo
			{
				BaseSkins = Array.Empty<SkinDef>(),
				MinionSkinReplacements = new SkinDef.MinionSkinReplacement[0],
				ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[0],
				GameObjectActivations = new SkinDef.GameObjectActivation[0],
				Icon = LoadoutAPI.CreateSkinIcon(Color.clear, Color.clear, Color.clear, Color.clear),
				MeshReplacements = new SkinDef.MeshReplacement[0],
				Name = "Default",
				NameToken = "Default",
				RendererInfos = charModel.baseRendererInfos,
				RootObject = frieza,
				UnlockableDef = null
			});

			// Replaces the empty placeholder that was set before the body existed.
			skinController.skins = new SkinDef[] { skinDef };
			
			EntityStateMachine machine = body.GetComponent<EntityStateMachine>();
			// Only the main state is set here. The base form keeps whatever initial state the body
			// already had, while the variants switch to BasePowerupSpawnState.
			machine.mainStateType = new SerializableEntityStateType(typeof(CharacterMain));

			CharacterDeathBehavior characterDeathBehavior = body.GetComponent<CharacterDeathBehavior>();
			characterDeathBehavior.deathState = new SerializableEntityStateType(typeof(EntityStates.Commando.DeathState));

			//Add Language Tokens

			string outro = "<style=cSub>\r\n\r\n< ! > A glorious emperor and conqueror who believes he is above all lifeforms." + Environment.NewLine +
				"<style=cSub>\r\n\r\n< ! > Like all characters in Dragonball, he can fly, it will cost Ki however." + Environment.NewLine +
				"<style=cSub>\r\n\r\n< ! > Keep an eye on your Ki as you need it for most moves.  Use your melee or Ki Charge to replenish it." + Environment.NewLine +
				$"<style=cSub>\r\n\r\n< ! > With his Golden and Black transformations, you can gain massive powerboosts as you fill up the transformation bar." + Environment.NewLine +
				$"<style=cSub>\r\n\r\n< ! > Fill up your transformation bar by beating enemies, using skills, and playing the game in general.";
			string outroSuccess = "..and so he left, ready to conquer another planet.";
			string outroFailure = "..and so he vanished, sent back to Hell once more.";

			// FRIEZA_NAME and FRIEZA_SUBTITLE are the tokens already assigned to the body. The
			// subtitle is registered as an empty string.
			LanguageAPI.Add("FRIEZA_NAME", "Frieza");
			LanguageAPI.Add("FRIEZA_DESCRIPTION", outro);
			LanguageAPI.Add("FRIEZA_SUBTITLE", "");
			LanguageAPI.Add("FRIEZA_OUTRO", outroSuccess);
			LanguageAPI.Add("FRIEZA_FAIL", outroFailure);
			// The survivor's primary colour copies the body colour set above.
			tempSurvivorDef.primaryColor = body.bodyColor;
			// The display prefab is made from the model by Utils.RemoveDither and named
			// "FriezaDisplay".
			tempSurvivorDef.displayPrefab = Utils.RemoveDither(frieza, "FriezaDisplay");

			// Only the base form sets a sort position. The variants leave theirs as it is and are
			// hidden by default instead.
			tempSurvivorDef.desiredSortPosition = 13;

			// Skills go on the body prefab, while the hitbox is parented to the model transform.
			SkillSetup(body.gameObject);
			AddHitBoxes(frieza.transform);
			// The false argument makes InstantiateClone create the clone without network
			// registration.
			DBZUtils.MainPlugin.survivorSceneProps.Add(frieza.InstantiateClone("Frieza", false));
		}


		/// <summary>
		/// Builds one transformed form from the bundle model named modelName. statMultValue is only
		/// the default for a per-form config entry, and that entry scales health, regen, damage,
		/// crit, armor and ki. Compared with the base form, it leaves more renderers untouched,
		/// sets a spawn state, and applies per-form scale, camera, portrait and VFX colour. It is
		/// hidden by default and adds no scene prop.
		/// </summary>
		internal static void CreatePowerupSurvivor(string modelName, string survivorName, string survivorNameKey, float statMultValue)
        {
			GameObject frieza = Assets.MainAssetBundle.LoadAsset<GameObject>(modelName);

			Utils.SetupRagdoll(frieza);

			//actual survivor creation
			SurvivorDef tempSurvivorDef = null;

			ChildLocator childLocator = frieza.GetComponent<ChildLocator>();
			childLocator.FindChild("base").localPosition = new Vector3(.3f, 0f, -.3f);

			CharacterModel charModel = frieza.AddComponent<CharacterModel>();

			SkinnedMeshRenderer[] meshList = frieza.GetComponentsInChildren<SkinnedMeshRenderer>();
			List<CharacterModel.RendererInfo> rendererInfoList = new List<CharacterModel.RendererInfo>();

			for (int i = 0; i < meshList.Length; i++)
			{
				CharacterModel.RendererInfo info = new CharacterModel.RendererInfo();

				string name = meshList[i].gameObject.name;

				// The variant models add four more names (purple_body, purple_body.001, Gem,
				// bust_parts) whose bundled materials are kept, with no shadows and no overlays.
				if (name != "outline" && name != "head_parts" && name != "purple_body" && name != "purple_body.001" && name != "Gem" && name != "bust_parts")
				{
					info = new CharacterModel.RendererInfo()
					{
						renderer = meshList[i],
						defaultMaterial = Utils.InstantiateMaterial(meshList[i].material.color, meshList[i].material.GetTexture("_MainTex"), Color.black, 0f, null, 1f),
						defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On,
						ignoreOverlays = false
					};
				}
				else
				{
					info = new CharacterModel.RendererInfo()
					{
						renderer = meshList[i],
						defaultMaterial = meshList[i].material,
						defaultShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off,
						ignoreOverlays = true
					};
				}

				rendererInfoList.Add(info);
			}

			charModel.baseRendererInfos = rendererInfoList.ToArray();
			charModel.autoPopulateLightInfos = true;
			charModel.invisibilityCount = 0;
			charModel.temporaryOverlays = new List<TemporaryOverlay>();

			Reflection.SetFieldValue(charModel, "mainSkinnedMeshRenderer", meshList[0]);

			ModelSkinController skinController = frieza.AddComponent<ModelSkinController>();

			// The key is used as a prefix. For example, "FRIEZA2" yields
			// FRIEZA2BODY_DEFAULT_SKIN_NAME.
			LanguageAPI.Add(survivorNameKey + "BODY_DEFAULT_SKIN_NAME", "Default");
			skinController.skins = new SkinDef[] { };

			CharacterBody body = DBZSurvivors.SetupNewDBZSurvivor(frieza, survivorName, ref tempSurvivorDef);
			// The config is created right after the body so that the multiplier can be read before
			// any stat is set.
			var charConfig = Utils.CreateConfig(body);
			// For the 2nd form's default of 2, base damage becomes 24, level damage 4.8, base
			// regen 3 and level health 66.
			var statconfig = charConfig.Bind("Powerup: Stat Multiplier", "Multiplier",
				statMultValue, "").Value;

			// For example, "Frieza (3rd Form)Body", which is the third entry of powerupBodyList.
			body.name = survivorName + "Body";
			// Tokens are built from the key, such as FRIEZA3_NAME, and are filled by the
			// LanguageAPI calls near the end.
			body.baseNameToken = survivorNameKey + "_NAME";
			body.subtitleNameToken = survivorNameKey + "_SUBTITLE";
			body.bodyFlags = CharacterBody.BodyFlags.ImmuneToExecutes;
			body.rootMotionInMainState = false;
			body.mainRootSpeed = 0;
			// Move speed, jump and attack speed are not scaled; only durability, damage, crit and
			// armor are. Example for Full Power (5): 550 health, 5 crit, 100 armor.
			body.baseMaxHealth = 110 * statconfig;
			body.levelMaxHealth = 33 * statconfig;
			body.baseRegen = 1.5f * statconfig;
			body.levelRegen = .2f * statconfig;
			body.baseMaxShield = 0;
			body.levelMaxShield = 0;
			body.baseMoveSpeed = 7;
			body.levelMoveSpeed = 0;
			body.baseAcceleration = 110;
			body.baseJumpPower = 15;
			body.levelJumpPower = 0;
			body.baseDamage = 12 * statconfig;
			body.levelDamage = 2.4f * statconfig;
			body.baseAttackSpeed = 1;
			body.levelAttackSpeed = 0;
			body.baseCrit = 1 * statconfig;
			body.levelCrit = 0;
			body.baseArmor = 20 * statconfig;
			body.levelArmor = 0;
			body.baseJumpCount = 1;
			body.sprintingSpeedMultiplier = 1.45f;
			body.wasLucky = false;
			body.hideCrosshair = false;
			body.hullClassification = HullClassification.Human;			
			body.isChampion = false;
			body.currentVehicle = null;
			body.skinIndex = 0u;
			body.bodyColor = new Color(.63922f, .72157f, .09804f);
			body.aimOriginTransform.localPosition = new Vector3(0, 1, 0);
			charModel.body = body;

			// Max ki and passive regen scale with the multiplier. Golden at its default of 6 gets
			// max ki 6 and a regen value of 0.12.
			KiBehaviour kiBehaviour = body.GetComponent<KiBehaviour>();
			kiBehaviour.hasPowerup = true;
			kiBehaviour.maxKiValue = 1f * statconfig;
			kiBehaviour.passiveRegenValue = .02f * statconfig;
			kiBehaviour.passiveRegen = true;
			body.GetComponent<DBZSkillBehaviour>().baseSecondaryCost = .05f;
			

			EntityStateMachine machine = body.GetComponent<EntityStateMachine>();
			// Only the variants start in BasePowerupSpawnState before moving on to CharacterMain.
			machine.initialStateType = new SerializableEntityStateType(typeof(BasePowerupSpawnState));
			machine.mainStateType = new SerializableEntityStateType(typeof(CharacterMain));

			CharacterDeathBehavior characterDeathBehavior = body.GetComponent<CharacterDeathBehavior>();
			characterDeathBehavior.deathState = new SerializableEntityStateType(typeof(EntityStates.Commando.DeathState));

			DBZSurvivorDef dbzSurvivorDef = ScriptableObject.CreateInstance<DBZSurvivorDef>();
			dbzSurvivorDef.attackVO = Sounds.Play_Frieza_ATK;
			dbzSurvivorDef.bossEncounterVO = Sounds.Play_Frieza_Encounter;
			dbzSurvivorDef.bossKillVO = Sounds.Play_Frieza_BossKill;
			dbzSurvivorDef.heavyHitVO = Sounds.Play_Frieza_HeavyDMG;
			dbzSurvivorDef.killVO = Sounds.Play_Frieza_Kill;
			dbzSurvivorDef.lightHitVO = Sounds.Play_Frieza_DMG;
			dbzSurvivorDef.skillVO = Sounds.Play_Frieza_Skill;
			dbzSurvivorDef.deathVO = Sounds.Play_Frieza_Death;
			dbzSurvivorDef.powerupVO = Sounds.Play_Frieza_Powerup;
			dbzSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Purple;
			// This is the same config file that supplied the stat multiplier, so all of a form's
			// settings live together.
			dbzSurvivorDef.config = charConfig;
			dbzSurvivorDef.powerupSkill = powerupSkillDef;
			// Every variant receives the same list instance as the base form. Only the Black case
			// below replaces its reference.
			dbzSurvivorDef.powerupBodyList = powerupBodyList;
			// The coefficients and defaults are the same as the base form's, but they are bound in
			// this variant's own config, so each form can be tuned separately.
			dbzSurvivorDef.memory = new DBZSurvivorDef.PowerupMemory
			{
				spentKiCoefficient = charConfig.Bind("Powerup: Ki Spent", "Coefficient",
				0.0025f, "").Value,

				baseKillCoefficient = charConfig.Bind("Powerup: Base Kill", "Coefficient",
				1f, "FinalValue = xKillCoeff * baseKillCoefficient * powerupCount").Value,

				regularKillCoefficient = charConfig.Bind("Powerup: Regular Enemy Kill", "Coefficient",
				0.01f, "").Value,

				eliteKillCoefficient = charConfig.Bind("Powerup: Elite Kill", "Coefficient",
				0.02f, "").Value,

				bossKillCoefficient = charConfig.Bind("Powerup: Boss Kill", "Coefficient",
				0.035f, "").Value,

				baseItemCoefficient = charConfig.Bind("Powerup: Base Item", "Coefficient",
				1f, "FinalValue = xItemCoeff * baseItemCoefficient * powerupCount").Value,

				whiteItemCoefficient = charConfig.Bind("Powerup: White Item", "Coefficient",
				0.001f, "").Value,

				greenItemCoefficient = charConfig.Bind("Powerup: Green Item", "Coefficient",
				0.002f, "").Value,

				bossItemCoefficient = charConfig.Bind("Powerup: Boss Item", "Coefficient",
				0.003f, "").Value,

				redItemCoefficient = charConfig.Bind("Powerup: Red Item", "Coefficient",
				0.0035f, "").Value,

				lunarItemMaxCoefficient = charConfig.Bind("Powerup: Lunar Item Max Coefficient", "Coefficient",
				0.004f, "Random chance between 0 and this value.").Value,

				moddedTierItemCoefficient = charConfig.Bind("Powerup: Modded Tier Item", "Coefficient",
				0.0025f, "").Value,

				baseDamageDealtCoefficient = charConfig.Bind("Powerup: Damage Dealt", "Coefficient",
				0.0000005f, "FinalValue = xDamageDealt * baseDamageCoefficient * powerupCount. Item procs count towards powerup gains.").Value,

				baseDamageTakenCoefficient = charConfig.Bind("Powerup: Damage Taken", "Coefficient",
				0.000005f, "FinalValue = xDamageTaken * baseDamageCoefficient * powerupCount").Value,

				requiredKillsForBonus = charConfig.Bind("Powerup: Required Kills For Bonus Gain", "Kills",
				100, "").Value,

				bonusBasedOnRequiredKills = charConfig.Bind("Powerup: Bonus Based On Required Kills", "Bonus",
				0.0025f, "FinalValue = bonusBasedOnRequiredKills * powerupCount").Value

			};

			// Matches against the survivor name constants. A name that fits no case leaves the
			// scale, the model offset and the portrait untouched.
			switch (survivorName)
			{
				case SURVIVORNAME2:
					// The 2nd and 3rd forms are the largest, at scale 2.5 with a 2.2 model offset.
					// They also get the standard melee camera parameters, and WaitForCompletion
					// blocks until that Addressables load finishes.
					frieza.transform.localScale = Vector3.one * 2.5f;

					body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 2.2f, 0);

					body.GetComponent<CameraTargetParams>().cameraParams =
						Addressables.LoadAssetAsync<CharacterCameraParams>("RoR2/Base/Common/ccpStandardMelee.asset").WaitForCompletion();
					body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait2").texture;						
					break;
				case SURVIVORNAME3:
					frieza.transform.localScale = Vector3.one * 2.5f;

					body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 2.2f, 0);

					body.GetComponent<CameraTargetParams>().cameraParams =
						Addressables.LoadAssetAsync<CharacterCameraParams>("RoR2/Base/Common/ccpStandardMelee.asset").WaitForCompletion();
					body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait3").texture;
					break;
				// The Final form uses the same scale and offset as the base form.
				case SURVIVORNAME4:
					frieza.transform.localScale = Vector3.one * 1.7f;

					body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 1.5f, 0);

					body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait4").texture;
					break;
				case SURVIVORNAME5:
					// Full Power sits between the two sizes, at scale 1.85 with a 1.7 offset.
					frieza.transform.localScale = Vector3.one * 1.85f;

					body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 1.7f, 0);

					body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait5").texture;
					break;
				case SURVIVORNAME4G:
					frieza.transform.localScale = Vector3.one * 1.7f;

					body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 1.5f, 0);

					// Golden changes the VFX colour from the purple set above to blue.
					dbzSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Blue;
					body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait4g").texture;
					break;
				case SURVIVORNAME4B:
					// The Black form turns hasPowerup off and drops its powerupBodyList reference
					// to null, so its def carries no powerup chain. Its VFX colour becomes red.
					kiBehaviour.hasPowerup = false;
					dbzSurvivorDef.powerupBodyList = null;
					machine.mainStateType = new SerializableEntityStateType(typeof(CharacterMain));

					frieza.transform.localScale = Vector3.one * 1.7f;

					body.GetComponent<ModelLocator>().modelBaseTransform.GetChild(0).localPosition = new Vector3(0, 1.5f, 0);

					dbzSurvivorDef.vfxColor = DBZSurvivorDef.VFXColor.Red;
					body.portraitIcon = Assets.MainAssetBundle.LoadAsset<Sprite>("portrait4b").texture;
					break;
			}

			// Registration happens after the switch so that the def includes any per-form changes
			// to VFX colour and the body list.
			DBZSurvivorCatalog.AddDBZSurvivorDef(body.baseNameToken, dbzSurvivorDef);

			SkinDef skinDef = LoadoutAPI.CreateNewSkinDef(new LoadoutAPI.SkinDefInfo
			{
				BaseSkins = Array.Empty<SkinDef>(),
				MinionSkinReplacements = new SkinDef.MinionSkinReplacement[0],
				ProjectileGhostReplacements = new SkinDef.ProjectileGhostReplacement[0],
				GameObjectActivations = new SkinDef.GameObjectActivation[0],
				Icon = LoadoutAPI.CreateSkinIcon(Color.clear, Color.clear, Color.clear, Color.clear),
				MeshReplacements = new SkinDef.MeshReplacement[0],
				Name = "Default",
				NameToken = "Default",
				RendererInfos = charModel.baseRendererInfos,
				RootObject = frieza,
				UnlockableDef = null
			});

			skinController.skins = new SkinDef[] { skinDef };

			string outro = "<style=cSub>\r\n\r\n< ! > A glorious emperor and conqueror who believes he is above all lifeforms." + Environment.NewLine +
					"<style=cSub>\r\n\r\n< ! > Like all characters in Dragonball, he can fly, it will cost Ki however." + Environment.NewLine +
					"<style=cSub>\r\n\r\n< ! > Keep an eye on your Ki as you need it for most moves.  Use your melee or Ki Charge to replenish it." + Environment.NewLine +
					$"<style=cSub>\r\n\r\n< ! > With his Golden and Black transformations, you can gain massive powerboosts as you fill up the transformation bar." + Environment.NewLine +
					$"<style=cSub>\r\n\r\n< ! > Fill up your transformation bar by beating enemies, using skills, and playing the game in general.";
			string outroSuccess = "..and so he left, ready to conquer another planet.";
			string outroFailure = "..and so he vanished, sent back to Hell once more.";

			LanguageAPI.Add(survivorNameKey + "_NAME", survivorName);
			LanguageAPI.Add(survivorNameKey + "_DESCRIPTION", outro);
			LanguageAPI.Add(survivorNameKey + "_SUBTITLE", "");
			LanguageAPI.Add(survivorNameKey + "_OUTRO", outroSuccess);
			LanguageAPI.Add(survivorNameKey + "_FAIL", outroFailure);
			tempSurvivorDef.primaryColor = body.bodyColor;
			// The display prefab is named after the form, for example "Frieza (Golden)Display".
			tempSurvivorDef.displayPrefab = Utils.RemoveDither(frieza, survivorName + "Display");
			// Defaults to true, so the variants stay out of character select unless a user changes
			// this form's config.
			tempSurvivorDef.hidden = charConfig.Bind("Hidden Survivor", "Hidden",
				true, "Hide in Character Select").Value;

			// Each call creates fresh skill defs and families, so every form gets its own
			// instances rather than sharing the base form's.
			SkillSetup(body.gameObject);
			AddHitBoxes(frieza.transform);
		}

		/// <summary>
		/// Creates a single hitbox named "Punch" measuring 5.5 by 5.5 by 5.8. It is placed 1.3
		/// units up and 1 unit forward of the model transform.
		/// </summary>
		private static void AddHitBoxes(Transform parent)
		{
			GameObject primary = Utils.CreateHitbox("Punch", parent, new Vector3(5.5f, 5.5f, 5.8f));
			primary.transform.localPosition = new Vector3(0, 1.3f, 1f);
		}

		/// <summary>
		/// Registers five entity states and the skill-name and description tokens. It also builds
		/// the single powerup SkillDef that every survivor def refers to, so Awake calls it before
		/// any survivor is created.
		/// </summary>
		private void RegisterStates()
		{
			ContentAddition.AddEntityState<Secondary>(out _);
			ContentAddition.AddEntityState<SecondaryAlt>(out _);
			ContentAddition.AddEntityState<Special>(out _);
			ContentAddition.AddEntityState<SpecialAlt>(out _);
			ContentAddition.AddEntityState<CharacterMain>(out _);
			
			// The primary gets only a name here. Its description uses the shared
			// DBZ_MELEE_SKILL_DESCRIPTION token set in AddPrimary.
			LanguageAPI.Add("FRIEZA_M1", "Emperor's Fist");

			LanguageAPI.Add("FRIEZA_M2", "Ki Blast");
			LanguageAPI.Add("FRIEZA_M2_DESCRIPTION", "Fire rapid blasts of Ki for <style=cIsDamage>100%</style> damage.");

			LanguageAPI.Add("FRIEZAALT_M2", "Death Beam");
			LanguageAPI.Add("FRIEZAALT_M2_DESCRIPTION", "Fire a quick beam that pierces enemies for <style=cIsDamage>140%</style> damage.");

			LanguageAPI.Add("FRIEZA_SPEC", "Death Ball");
			LanguageAPI.Add("FRIEZA_SPEC_DESCRIPTION", "Launch a massive ball of energy that explodes on contact with an enemy for <style=cIsDamage>1400%</style> damage.");

			LanguageAPI.Add("FRIEZAALT_SPEC", "Death Slash");
			LanguageAPI.Add("FRIEZAALT_SPEC_DESCRIPTION", "Fires a fast, but short ranged, blade-shaped Ki Blast for <style=cIsDamage>900%</style> damage, and leaves a lingering field of damaging Ki along the path it traveled that deals <style=cIsDamage>1250%</style> damage");

			LanguageAPI.Add("FRIEZA_POWERUP_NAME", "Suppression");
			LanguageAPI.Add("FRIEZA_POWERUP_DESCRIPTION", "Achieve your new form.");
			// The powerup skill runs BasePowerupState on the NoMovement machine and reuses the Ki
			// charge's "utility" icon.
			powerupSkillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			powerupSkillDef.activationStateMachineName = "NoMovement";
			powerupSkillDef.activationState = new SerializableEntityStateType(typeof(BasePowerupState));
			powerupSkillDef.baseMaxStock = 1;
			powerupSkillDef.baseRechargeInterval = 0f;
			powerupSkillDef.beginSkillCooldownOnSkillEnd = true;
			powerupSkillDef.canceledFromSprinting = false;
			powerupSkillDef.fullRestockOnAssign = true;
			powerupSkillDef.interruptPriority = InterruptPriority.Any;
			powerupSkillDef.isCombatSkill = true;
			powerupSkillDef.mustKeyPress = false;
			powerupSkillDef.cancelSprintingOnActivation = true;
			// With requiredStock and stockToConsume both at zero, activation is never blocked by
			// stock and uses none.
			powerupSkillDef.rechargeStock = 0;
			powerupSkillDef.requiredStock = 0;
			powerupSkillDef.stockToConsume = 0;
			powerupSkillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("utility");
			powerupSkillDef.skillDescriptionToken = "FRIEZA_POWERUP_DESCRIPTION";
			powerupSkillDef.skillName = "FRIEZA_POWERUP_NAME";
			powerupSkillDef.skillNameToken = "FRIEZA_POWERUP_NAME";
			// Registered once here and then shared by reference across all seven survivor defs.
			ContentAddition.AddSkillDef(powerupSkillDef);
		}

		/// <summary>
		/// Fills the primary, secondary, utility and special slots, then adds one more GenericSkill
		/// for the alternate special. Both special defs go into SkillSwitchBehaviour's list in the
		/// order special, then alternate.
		/// </summary>
		private static void SkillSetup(GameObject characterPrefab)
		{
			SkillDef switchSkillDef = null;
			SkillDef switchSkillDef2 = null;
			SkillLocator skillLocator = characterPrefab.GetComponent<SkillLocator>();
			AddPrimary(skillLocator);
			AddSecondary(skillLocator);
			AddUtility(skillLocator);
			AddSpecial(skillLocator, out switchSkillDef);
			AddSpecialAlt(skillLocator, out switchSkillDef2);
			SkillSwitchBehaviour skillSwitchBehaviour = characterPrefab.AddComponent<SkillSwitchBehaviour>();
			// The list holds the Death Ball def at index 0 and the Death Slash def at index 1, as
			// returned through the out parameters.
			skillSwitchBehaviour.specialSkillDefList = new List<SkillDef> { switchSkillDef, switchSkillDef2 };
		}

		/// <summary>
		/// AddPrimary, AddSecondary, AddUtility, AddSpecial and AddSpecialAlt all follow one
		/// pattern. Each creates and registers a def, adds a GenericSkill, writes a one-variant
		/// family into its "_skillFamily" field by reflection, reads it back through skillFamily,
		/// fills the variant and registers the family.
		/// </summary>
		private static void AddPrimary(SkillLocator skillLocator)
		{
			DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			skillDef.activationStateMachineName = "Weapon";
			skillDef.activationState = new SerializableEntityStateType(typeof(DBZMeleeSkillState));
			// With zero max stock and no stock costs, the primary has no charges or cooldown to
			// track.
			skillDef.baseMaxStock = 0;
			skillDef.baseRechargeInterval = 0f;
			skillDef.beginSkillCooldownOnSkillEnd = true;
			skillDef.canceledFromSprinting = false;
			skillDef.fullRestockOnAssign = true;
			skillDef.interruptPriority = InterruptPriority.Any;
			skillDef.isCombatSkill = true;
			skillDef.mustKeyPress = false;
			skillDef.cancelSprintingOnActivation = true;
			skillDef.rechargeStock = 0;
			skillDef.requiredStock = 0;
			skillDef.stockToConsume = 0;
			skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("primary");
			skillDef.skillDescriptionToken = "DBZ_MELEE_SKILL_DESCRIPTION";
			skillDef.skillName = "FRIEZA_M1";
			skillDef.skillNameToken = "FRIEZA_M1";
			ContentAddition.AddSkillDef(skillDef);
			skillLocator.primary = skillLocator.gameObject.AddComponent<GenericSkill>();
			SkillFamily newFamily = ScriptableObject.CreateInstance<SkillFamily>();
			newFamily.variants = new SkillFamily.Variant[1];
			Reflection.SetFieldValue(skillLocator.primary, "_skillFamily", newFamily);
			SkillFamily skillFamily = skillLocator.primary.skillFamily;
			skillFamily.variants[0] = new SkillFamily.Variant
			{
				skillDef = skillDef,
				viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
			};
			ContentAddition.AddSkillFamily(skillFamily);
		}

		private static void AddSecondary(SkillLocator skillLocator)
		{
			DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			// Both secondary variants run on the "Slide" state machine, recharge in 0.4 seconds
			// with one stock, and unlike the specials do not cancel sprinting.
			skillDef.activationStateMachineName = "Slide";
			skillDef.activationState = new SerializableEntityStateType(typeof(Secondary));
			skillDef.baseMaxStock = 1;
			skillDef.baseRechargeInterval = .4f;
			skillDef.beginSkillCooldownOnSkillEnd = true;
			skillDef.canceledFromSprinting = false;
			skillDef.fullRestockOnAssign = true;
			skillDef.interruptPriority = InterruptPriority.Any;
			skillDef.isCombatSkill = true;
			skillDef.mustKeyPress = false;
			skillDef.cancelSprintingOnActivation = false;
			skillDef.rechargeStock = 1;
			skillDef.requiredStock = 1;
			skillDef.stockToConsume = 1;
			skillDef.icon = Assets.MainAssetBundle.LoadAsset<UnityEngine.Sprite>("secondary");
			skillDef.skillDescriptionToken = "FRIEZA_M2_DESCRIPTION";
			skillDef.skillName = "FRIEZA_M2";
			skillDef.skillNameToken = "FRIEZA_M2";
			ContentAddition.AddSkillDef(skillDef);
			skillLocator.secondary = skillLocator.gameObject.AddComponent<GenericSkill>();
			SkillFamily newFamily = ScriptableObject.CreateInstance<SkillFamily>();
			newFamily.variants = new SkillFamily.Variant[1];
			Reflection.SetFieldValue(skillLocator.secondary, "_skillFamily", newFamily);
			SkillFamily skillFamily = skillLocator.secondary.skillFamily;
			skillFamily.variants[0] = new SkillFamily.Variant
			{
				skillDef = skillDef,
				viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
			};
			ContentAddition.AddSkillFamily(skillFamily);

			//ALT
			skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			skillDef.activationStateMachineName = "Slide";
			skillDef.activationState = new SerializableEntityStateType(typeof(SecondaryAlt));
			skillDef.baseMaxStock = 1;
			skillDef.baseRechargeInterval = .4f;
			skillDef.beginSkillCooldownOnSkillEnd = true;
			skillDef.canceledFromSprinting = false;
			skillDef.fullRestockOnAssign = true;
			skillDef.interruptPriority = InterruptPriority.Any;
			skillDef.isCombatSkill = true;
			skillDef.mustKeyPress = false;
			skillDef.cancelSprintingOnActivation = false;
			skillDef.rechargeStock = 1;
			skillDef.requiredStock = 1;
			skillDef.stockToConsume = 1;
			skillDef.icon = Assets.MainAssetBundle.LoadAsset<UnityEngine.Sprite>("secondaryalt");
			skillDef.skillDescriptionToken = "FRIEZAALT_M2_DESCRIPTION";
			skillDef.skillName = "FRIEZAALT_M2";
			skillDef.skillNameToken = "FRIEZAALT_M2";
			ContentAddition.AddSkillDef(skillDef);			
			// The family already passed to AddSkillFamily grows from one variant to two.
			// Array.Resize replaces the array held by the same family object, so index 1 becomes
			// the Death Beam variant.
			Array.Resize<SkillFamily.Variant>(ref skillFamily.variants, skillFamily.variants.Length + 1);
			skillFamily.variants[skillFamily.variants.Length - 1] = new SkillFamily.Variant
			{
				skillDef = skillDef,
				viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
			};
		}

		/// <summary>
		/// The utility is the Ki charge. It runs BaseKiState on NoMovement with no stock or
		/// cooldown and uses the shared DBZ_KICHARGE tokens.
		/// </summary>
		private static void AddUtility(SkillLocator skillLocator)
		{
			DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			skillDef.activationStateMachineName = "NoMovement";
			skillDef.activationState = new SerializableEntityStateType(typeof(BaseKiState));
			skillDef.baseMaxStock = 0;
			skillDef.baseRechargeInterval = 0f;
			skillDef.beginSkillCooldownOnSkillEnd = true;
			skillDef.canceledFromSprinting = false;
			skillDef.fullRestockOnAssign = true;
			skillDef.interruptPriority = InterruptPriority.Any;
			skillDef.isCombatSkill = true;
			skillDef.mustKeyPress = false;
			skillDef.cancelSprintingOnActivation = true;
			skillDef.rechargeStock = 0;
			skillDef.requiredStock = 0;
			skillDef.stockToConsume = 0;
			skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("utility");
			skillDef.skillDescriptionToken = "DBZ_KICHARGE_DESCRIPTION";
			skillDef.skillName = "DBZ_KICHARGE_NAME";
			skillDef.skillNameToken = "DBZ_KICHARGE_NAME";
			ContentAddition.AddSkillDef(skillDef);
			skillLocator.utility = skillLocator.gameObject.AddComponent<GenericSkill>();
			SkillFamily newFamily = ScriptableObject.CreateInstance<SkillFamily>();
			newFamily.variants = new SkillFamily.Variant[1];
			Reflection.SetFieldValue(skillLocator.utility, "_skillFamily", newFamily);
			SkillFamily skillFamily = skillLocator.utility.skillFamily;
			skillFamily.variants[0] = new SkillFamily.Variant
			{
				skillDef = skillDef,
				viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
			};
			ContentAddition.AddSkillFamily(skillFamily);
		}

		/// <summary>
		/// Death Ball recharges in 12 seconds with one stock. Its def is also handed back through
		/// switchSkillDef for SkillSwitchBehaviour's list.
		/// </summary>
		private static void AddSpecial(SkillLocator skillLocator, out SkillDef switchSkillDef)
		{
			DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			skillDef.activationStateMachineName = "NoMovement";
			skillDef.activationState = new SerializableEntityStateType(typeof(Special));
			skillDef.baseMaxStock = 1;
			skillDef.baseRechargeInterval = 12f;
			skillDef.beginSkillCooldownOnSkillEnd = true;
			skillDef.canceledFromSprinting = false;
			skillDef.fullRestockOnAssign = true;
			skillDef.interruptPriority = InterruptPriority.Any;
			skillDef.isCombatSkill = true;
			skillDef.mustKeyPress = false;
			skillDef.cancelSprintingOnActivation = true;
			skillDef.rechargeStock = 1;
			skillDef.requiredStock = 1;
			skillDef.stockToConsume = 1;
			skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("special");
			skillDef.skillDescriptionToken = "FRIEZA_SPEC_DESCRIPTION";
			skillDef.skillName = "FRIEZA_SPEC";
			skillDef.skillNameToken = "FRIEZA_SPEC";
			// The first keyword entry is a literal coloured label rather than a token.
			// DBZ_SWITCH_KEYWORD is a token.
			skillDef.keywordTokens = new string[]
			{
				"<color=#41D2EF>Ki Cost: 20</color>",
				"DBZ_SWITCH_KEYWORD"
			};
			switchSkillDef = skillDef;
			ContentAddition.AddSkillDef(skillDef);
			skillLocator.special = skillLocator.gameObject.AddComponent<GenericSkill>();
			SkillFamily newFamily = ScriptableObject.CreateInstance<SkillFamily>();
			newFamily.variants = new SkillFamily.Variant[1];
			Reflection.SetFieldValue(skillLocator.special, "_skillFamily", newFamily);
			SkillFamily skillFamily = skillLocator.special.skillFamily;
			skillFamily.variants[0] = new SkillFamily.Variant
			{
				skillDef = skillDef,
				viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
			};
			ContentAddition.AddSkillFamily(skillFamily);
		}

		/// <summary>
		/// Death Slash has the same stock and 12-second recharge as Death Ball. Its family sits on
		/// an extra GenericSkill that is not assigned to any SkillLocator slot.
		/// </summary>
		private static void AddSpecialAlt(SkillLocator skillLocator, out SkillDef switchSkillDef)
		{
			DBZSkillDef skillDef = ScriptableObject.CreateInstance<DBZSkillDef>();
			skillDef.activationStateMachineName = "NoMovement";
			skillDef.activationState = new SerializableEntityStateType(typeof(SpecialAlt));
			skillDef.baseMaxStock = 1;
			skillDef.baseRechargeInterval = 12f;
			skillDef.beginSkillCooldownOnSkillEnd = true;
			skillDef.canceledFromSprinting = false;
			skillDef.fullRestockOnAssign = true;
			skillDef.interruptPriority = InterruptPriority.Any;
			skillDef.isCombatSkill = true;
			skillDef.mustKeyPress = false;
			skillDef.cancelSprintingOnActivation = true;
			skillDef.rechargeStock = 1;
			skillDef.requiredStock = 1;
			skillDef.stockToConsume = 1;
			skillDef.icon = Assets.MainAssetBundle.LoadAsset<Sprite>("specialalt");
			skillDef.skillDescriptionToken = "FRIEZAALT_SPEC_DESCRIPTION";
			skillDef.skillName = "FRIEZAALT_SPEC";
			skillDef.skillNameToken = "FRIEZAALT_SPEC";
			skillDef.keywordTokens = new string[]
			{
				"<color=#41D2EF>Ki Cost: 20</color>",
				"DBZ_SWITCH_KEYWORD"
			};
			switchSkillDef = skillDef;
			ContentAddition.AddSkillDef(skillDef);

			//Alt
			GenericSkill altSpecial = skillLocator.gameObject.AddComponent<GenericSkill>();
			SkillFamily newFamily = ScriptableObject.CreateInstance<SkillFamily>();
			newFamily.variants = new SkillFamily.Variant[1];
			Reflection.SetFieldValue(altSpecial, "_skillFamily", newFamily);
			SkillFamily skillFamily = altSpecial.skillFamily;
			skillFamily.variants[0] = new SkillFamily.Variant
			{
				skillDef = skillDef,
				viewableNode = new ViewablesCatalog.Node(skillDef.skillNameToken, false, null)
			};
			ContentAddition.AddSkillFamily(skillFamily);
		}
	}
}
