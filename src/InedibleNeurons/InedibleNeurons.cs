/*
 * Makes the game's neuron-like oracle swarmers edible, swallowable and throwable per region group,
 * outside arena sessions, according to the mod's options. MonoMod hooks on both swarmer types'
 * Edible getters and On hooks on Player.IsObjectThrowable and Player.CanBeSwallowed sort the
 * current region as "SL", a spawnRegions entry or an otherRegions entry. Each hook falls back to
 * the game's own result for any other region. Edibility reads static flags copied from the options
 * whenever a GameSession is built, while throwability reads the options live.
 */
using BepInEx;
using MonoMod.RuntimeDetour;
using System;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;

#pragma warning disable CS0618 // Type or member is obsolete
[assembly: SecurityPermission(SecurityAction.RequestMinimum, SkipVerification = true)]
#pragma warning restore CS0618 // Type or member is obsolete

namespace InedibleNeurons
{
    [BepInPlugin("zalnovia.inedibleneurons", "Inedible Neurons", "1.0.0")]
    public class InedibleNeurons : BaseUnityPlugin
    {
        /// <summary>
        /// "SL" is checked before these lists, and a region found in none of them keeps the
        /// original result in every hook.
        /// </summary>
        private readonly static string[] spawnRegions = ["SS", "LC", "RM", "DM"];
        private readonly static string[] otherRegions = ["CC", "DS", "HI", "GW", "SI", "SU", "SH", "LF", "UW", "SB", "MS", "OE", "HR", "LM", "CL", "UG", "VS"];
        private InedibleNeuronsOptions INOptions;
        /// <summary>
        /// Static so the static getter hooks can read them. Refreshed only in GameSessionOnctor, so
        /// an edibility change applies from the next session, unlike throwability.
        /// </summary>
        public static bool OS1;
        public static bool ON1;
        public static bool OO1;
        private bool IsInit;

        private readonly BindingFlags propFlags = BindingFlags.Public | BindingFlags.Instance;
        private readonly BindingFlags myMethodFlags = BindingFlags.Public | BindingFlags.Static;

        public InedibleNeurons()
        {
            try
            {
                // Built here so this same instance is registered as the options interface in
                // OnModsInit; a failure is logged and rethrown.
                INOptions = new(this, Logger);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        private void OnEnable()
        {
            On.RainWorld.OnModsInit += RainWorldOnOnModsInit;

            // The handlers are looked up by name string, so renaming either static method makes
            // GetMethod return null.
            new Hook(typeof(SLOracleSwarmer).GetProperty("Edible", propFlags).GetGetMethod(), typeof(InedibleNeurons).GetMethod("SLOracleSwarmer_Edible_get", myMethodFlags));
            new Hook(typeof(SSOracleSwarmer).GetProperty("Edible", propFlags).GetGetMethod(), typeof(InedibleNeurons).GetMethod("SSOracleSwarmer_Edible_get", myMethodFlags));
        }

        private void RainWorldOnOnModsInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
        {
            orig.Invoke(self);

            try
            {
                // OnModsInit can run more than once, and this flag stops the handlers from being
                // subscribed twice.
                if (IsInit) return;

                On.Player.IsObjectThrowable += PlayerOnObjectThrowable;
                On.Player.CanBeSwallowed += PlayerOnCanSwallow;
                On.GameSession.ctor += GameSessionOnctor;

                MachineConnector.SetRegisteredOI("zalnovia.inedibleneurons", INOptions);

                IsInit = true;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        public delegate bool orig_LEdible(SLOracleSwarmer self);
        /// <summary>
        /// For SL swarmers the flag replaces the original result outright, so it can make one
        /// edible even where the game would not.
        /// </summary>
        public static bool SLOracleSwarmer_Edible_get(orig_LEdible orig, SLOracleSwarmer self)
        {
            if (!self.room.game.IsArenaSession)
            {
                var region = self.room.world.region.name;
                
                if (region.Equals("SL")) return OS1;

                if (spawnRegions.Contains(region)) return ON1;
                
                if (otherRegions.Contains(region)) return OO1;
            }

            return orig(self);
        }

        public delegate bool orig_SEdible(SSOracleSwarmer self);
        public static bool SSOracleSwarmer_Edible_get(orig_SEdible orig, SSOracleSwarmer self)
        {
            if (!self.room.game.IsArenaSession)
            {
                var region = self.room.world.region.name;

                // For SS swarmers the flag is ANDed with the original, so it can only take
                // edibility away.
                if (region.Equals("SL")) return OS1 && orig(self);

                if (spawnRegions.Contains(region)) return ON1 && orig(self);

                if (otherRegions.Contains(region)) return OO1 && orig(self);
            }

            return orig(self);
        }

        private bool PlayerOnObjectThrowable(On.Player.orig_IsObjectThrowable orig, Player self, PhysicalObject obj)
        {
            if (!self.room.game.IsArenaSession && obj is OracleSwarmer)
            {
                var region = self.room.world.region.name;

                // Reads the Configurable live rather than a session snapshot.
                if (region.Equals("SL")) return INOptions.S2.Value;

                if (spawnRegions.Contains(region)) return INOptions.N2.Value;
                
                if (otherRegions.Contains(region)) return INOptions.O2.Value;
            }

            return orig(self, obj);
        }
        private bool PlayerOnCanSwallow(On.Player.orig_CanBeSwallowed orig, Player self, PhysicalObject testObj)
        {
            if (!self.room.game.IsArenaSession && testObj is SSOracleSwarmer)
            {
                var region = self.room.world.region.name;

                // When edibility is off for the region, swallowing is always allowed; when on, the
                // original decides. For example, with ON1 false in a spawn region, !false returns
                // true.
                if (region.Equals("SL")) return !OS1 || orig(self, testObj);

                if (spawnRegions.Contains(region)) return !ON1 || orig(self, testObj);

                if (otherRegions.Contains(region)) return !OO1 || orig(self, testObj);
            }

            return orig(self, testObj);
        }

        private void GameSessionOnctor(On.GameSession.orig_ctor orig, GameSession self, RainWorldGame game)
        {
            // The original constructor runs first, then the flags are snapshotted for this
            // session.
            orig.Invoke(self, game);

            OS1 = INOptions.S1.Value;
            ON1 = INOptions.N1.Value;
            OO1 = INOptions.O1.Value;
        }
    }
}
