/*
 * Subscribes a stat-recalculation handler to R2API's RecalculateStatsAPI event; Hooks must be
 * called once for the handler to take effect.
 */
using BepInEx;
using BepInEx.Configuration;
using EntityStates;
using UnityEngine;
using UnityEngine.Networking;
using R2API;
using R2API.Utils;
using RoR2;
using RoR2.Projectile;
using DBZUtils;

namespace Frieza
{
    using static R2API.RecalculateStatsAPI;
    class Hook
    {
        internal static void Hooks()
        {
            RecalculateStatsAPI.GetStatCoefficients += RecalculateStatsAPI_GetStatCoefficients;
            
        }

        /// <summary>
        /// RecalculateStatsAPI passes the CharacterBody being recalculated and the coefficient
        /// arguments.
        /// </summary>
        internal static void RecalculateStatsAPI_GetStatCoefficients(CharacterBody sender, RecalculateStatsAPI.StatHookEventArgs args)
        {
            
        }
    }
}
