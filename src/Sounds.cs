/*
 * Holds the uint event IDs that the skill states pass to AkSoundEngine.PostEvent, such as
 * Play_Frieza_Skill. The static readonly fields are set once and shared by every caller.
 */
using RoR2;



using UnityEngine;


namespace Frieza
{
    class Sounds
    {
        public static readonly uint Play_Frieza_Powerup = 522895902u;
        public static readonly uint Play_Frieza_Skill = 1449129821u;
        public static readonly uint Play_Frieza_Death = 1679049732u;
        public static readonly uint Play_Frieza_BossKill = 1922828469u;
        public static readonly uint Play_Frieza_DMG = 2373962846u;
        public static readonly uint Play_Frieza_HeavyDMG = 2576302093u;
        public static readonly uint Play_Frieza_ATK = 2727131472u;
        public static readonly uint Play_Frieza_Encounter = 3103608553u;
        public static readonly uint Play_Frieza_Kill = 4170082998u;

    }
}
