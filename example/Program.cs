/*
 * Loads the InedibleNeurons assembly, runs its plugin's OnEnable, fires OnModsInit and only then
 * fetches the plugin's options by GUID. Arguments like key=true set check boxes before the options
 * are printed tab by tab. Every other argument is a region, and for each one both neuron kinds are
 * reported as edible, throwable and swallowable.
 */
using BepInEx;
using Menu.Remix.MixedUI;
using System;
using System.Linq;
using System.Reflection;

var type = Assembly.Load("InedibleNeurons").GetTypes().First(t => t.GetCustomAttribute<BepInPlugin>() != null);
var plugin = Activator.CreateInstance(type);
type.GetMethod("OnEnable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);

new RainWorld().OnModsInit();

var options = MachineConnector.GetRegisteredOI(type.GetCustomAttribute<BepInPlugin>().GUID);
options.Initialize();
var boxes = options.Tabs.SelectMany(tab => tab.items).OfType<OpCheckBox>().ToDictionary(box => box.config.key);
// Arguments without '=' are regions. Except also drops repeated settings, so key=false given twice
// is applied once.
var regions = args.Where(arg => !arg.Contains('='));
foreach (var arg in args.Except(regions))
{
    var pair = arg.Split('=', 2);
    // Only the first '=' splits. An unknown key, or a value such as yes, is reported and skipped.
    if (boxes.TryGetValue(pair[0], out var box) && bool.TryParse(pair[1], out var ticked)) box.config.Value = ticked;
    else Console.WriteLine($"Not taken: {arg}");
}
foreach (var tab in options.Tabs)
{
    Console.WriteLine($"Tab \"{tab.name}\"");
    foreach (var item in tab.items)
        Console.WriteLine(item is OpCheckBox box ? $"  [{(box.config.Value ? 'x' : ' ')}] {box.config.key}" : $"  {((OpLabel)item).text}");
}

foreach (var region in regions)
{
    var game = new RainWorldGame(region == "arena");
    new GameSession(game);
    var room = new Room(game, new World(new Region(region)));
    var player = new Player { room = room };
    var moons = new SLOracleSwarmer { room = room };
    var pebbles = new SSOracleSwarmer { room = room };
    Show("Looks to the Moon's neuron", moons, moons.Edible);
    Show("Five Pebbles' neuron", pebbles, pebbles.Edible);

    void Show(string neuron, OracleSwarmer obj, bool edible) => Console.WriteLine(
        $"{region}: {neuron}: edible {edible}, throwable {player.IsObjectThrowable(obj)}, swallowable {player.CanBeSwallowed(obj)}");
}
