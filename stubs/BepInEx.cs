// Stand-in for BepInEx, Rain World's mod loader: the plugin attribute, the plugin base class and its logger.
using BepInEx.Logging;

namespace BepInEx
{
    public class BepInPlugin : System.Attribute
    {
        public string GUID;
        /// <summary>
        /// Name and Version are dropped here; BepInEx keeps both.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
    }

    public class BaseUnityPlugin
    {
        protected ManualLogSource Logger;
        public BaseUnityPlugin() => Logger = new(GetType().Name);
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogError(object data) => System.Console.Error.WriteLine($"[Error: {sourceName}] {data}");
    }
}
