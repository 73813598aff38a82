// Stand-in for Remix, Rain World's options menu: configurables, the options interface and its tab's elements.
using System.Collections.Generic;
using Menu.Remix.MixedUI;

public class Configurable<T>(string key, T Value)
{
    public string key = key;
    public T Value = Value;
}

public class ConfigHolder
{
    /// <summary>
    /// Bind only makes a new Configurable and keeps no record of it, unlike Remix, which tracks
    /// bound configurables to save and load them.
    /// </summary>
    public Configurable<T> Bind<T>(string key, T defaultValue) => new(key, defaultValue);
}

public class OptionInterface
{
    public ConfigHolder config = new();
    public OpTab[] Tabs;
    public virtual void Initialize() { }
}

public static class MachineConnector
{
    private static readonly Dictionary<string, OptionInterface> registered = [];
    public static void SetRegisteredOI(string modID, OptionInterface oi) => registered[modID] = oi;
    public static OptionInterface GetRegisteredOI(string modID) => registered[modID];
}

namespace Menu.Remix.MixedUI
{
    public class OpTab(OptionInterface owner, string name)
    {
        public OptionInterface owner = owner;
        public string name = name;
        public List<UIelement> items = [];
        public void AddItems(params UIelement[] elements) => items.AddRange(elements);
    }

    public class UIelement(float x, float y)
    {
        public float x = x, y = y;
    }

    public class OpLabel(float x, float y, string text, bool bigText = false) : UIelement(x, y)
    {
        public string text = text;
        public bool bigText = bigText;
    }

    public class OpCheckBox(Configurable<bool> config, float x, float y) : UIelement(x, y)
    {
        public Configurable<bool> config = config;
    }
}
