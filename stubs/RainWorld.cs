// Stand-in for Rain World's game classes that the mod calls, and HookGen's On.* events that hook them.
using MonoMod.RuntimeDetour;

public class RainWorld
{
    public void OnModsInit() { }
}

public class RainWorldGame(bool IsArenaSession)
{
    public bool IsArenaSession = IsArenaSession;
}

public class GameSession
{
    /// <summary>
    /// The game argument is dropped here, unlike Rain World's constructor, which keeps it in the
    /// session's game field.
    /// </summary>
    public GameSession(RainWorldGame game) { }
}

public class Region(string name)
{
    public string name = name;
}

public class World(Region region)
{
    public Region region = region;
}

public class Room(RainWorldGame game, World world)
{
    public RainWorldGame game = game;
    public World world = world;
}

public class PhysicalObject
{
    public Room room;
}

public class OracleSwarmer : PhysicalObject { }

public class SLOracleSwarmer : OracleSwarmer
{
    public bool Edible => true;
}

public class SSOracleSwarmer : OracleSwarmer
{
    public bool Edible => true;
}

public class Player : PhysicalObject
{
    public bool IsObjectThrowable(PhysicalObject obj) => obj is not OracleSwarmer;
    public bool CanBeSwallowed(PhysicalObject testObj) => testObj is not OracleSwarmer;
}

namespace On
{
    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        /// <summary>
        /// Removing a handler does nothing in these events, unlike HookGen's, which undoes the
        /// hook.
        /// </summary>
        public static event hook_OnModsInit OnModsInit { add => new Hook(typeof(global::RainWorld).GetMethod("OnModsInit"), value); remove { } }
    }

    public static class Player
    {
        public delegate bool orig_IsObjectThrowable(global::Player self, PhysicalObject obj);
        public delegate bool hook_IsObjectThrowable(orig_IsObjectThrowable orig, global::Player self, PhysicalObject obj);
        public static event hook_IsObjectThrowable IsObjectThrowable { add => new Hook(typeof(global::Player).GetMethod("IsObjectThrowable"), value); remove { } }
        public delegate bool orig_CanBeSwallowed(global::Player self, PhysicalObject testObj);
        public delegate bool hook_CanBeSwallowed(orig_CanBeSwallowed orig, global::Player self, PhysicalObject testObj);
        public static event hook_CanBeSwallowed CanBeSwallowed { add => new Hook(typeof(global::Player).GetMethod("CanBeSwallowed"), value); remove { } }
    }

    public static class GameSession
    {
        public delegate void orig_ctor(global::GameSession self, RainWorldGame game);
        public delegate void hook_ctor(orig_ctor orig, global::GameSession self, RainWorldGame game);
        public static event hook_ctor ctor { add => new Hook(typeof(global::GameSession).GetConstructors()[0], value); remove { } }
    }
}
