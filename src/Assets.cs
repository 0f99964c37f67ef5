/*
 * Loads the asset bundle embedded in the assembly, keeping it in a static field so later calls
 * reuse it. It then reads the embedded sound bank into memory and registers it through R2API's
 * SoundAPI.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using R2API;

namespace Frieza
{
    class Assets
    {
        public static AssetBundle MainAssetBundle;

        public static void PopulateAssets()
        {
            if (MainAssetBundle == null)
            {
                using (var assetStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Frieza.friezaassets"))
                {
                    MainAssetBundle = AssetBundle.LoadFromStream(assetStream);
                }
            }

            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Frieza.Frieza.bnk"))
            {
                byte[] bankBytes = new byte[manifestResourceStream.Length];
                manifestResourceStream.Read(bankBytes, 0, bankBytes.Length);
                // SoundAPI receives the whole bank as a raw byte array, so the buffer above is
                // sized to the full stream length.
                SoundAPI.SoundBanks.Add(bankBytes);
            }
        }
    }
}
