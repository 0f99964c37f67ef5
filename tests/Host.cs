using System.IO;
using System.Linq;
using BepInEx;
using DBZUtils;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

// The host's tick, stat and sound records are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Frieza.Tests
{
    /// <summary>
    /// Loads the plug-in once for the whole run, as the host does, on a temporary config folder.
    /// Before the load, the 2nd form's config file holds an edited multiplier and Hidden = false.
    /// </summary>
    static class Host
    {
        public static readonly string ConfigPath = Directory.CreateTempSubdirectory().FullName;

        static Host()
        {
            Paths.ConfigPath = ConfigPath;
            File.WriteAllText(Path.Combine(ConfigPath, "Frieza (2nd Form)Body.cfg"),
                "[Powerup: Stat Multiplier]\nMultiplier = 2.5\n\n[Hidden Survivor]\nHidden = false\n");
            NetworkServer.active = true;
            GameObject loader = new GameObject("BepInEx_Manager");
            loader.AddComponent<DBZUtils.MainPlugin>();
            loader.AddComponent<MainPlugin>();
        }

        public static SurvivorDef Survivor(string bodyName) =>
            DBZSurvivors.survivorDefs.Single(s => s.bodyPrefab.name == bodyName);

        public static CharacterBody Body(string bodyName) => Survivor(bodyName).bodyPrefab.GetComponent<CharacterBody>();

        public static DBZSurvivorDef DBZSurvivor(string bodyName) => DBZSurvivorCatalog.dbzSurvivorDefs[Body(bodyName).baseNameToken];
    }
}
