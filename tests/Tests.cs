/*
 * xUnit tests that load the plugin once and check, on the stub game classes, how its options
 * change neuron edibility, throwability and swallowability by region. The static constructor runs
 * OnEnable, then OnModsInit, before taking the registered options. StartSession builds a fresh
 * game and room holding a Moon neuron, a Pebbles neuron and a player.
 */
using InedibleNeurons;
using Menu.Remix.MixedUI;
using System.Linq;
using System.Reflection;
using Xunit;

public class Tests
{
    /// <summary>
    /// All tests share this instance and most of them change it, so the tests that depend on option
    /// values assign them first.
    /// </summary>
    private static readonly InedibleNeuronsOptions Options;

    static Tests()
    {
        var plugin = new InedibleNeurons.InedibleNeurons();
        typeof(InedibleNeurons.InedibleNeurons).GetMethod("OnEnable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
        new RainWorld().OnModsInit();
        Options = (InedibleNeuronsOptions)MachineConnector.GetRegisteredOI("zalnovia.inedibleneurons");
    }

    private static (SLOracleSwarmer, SSOracleSwarmer, Player) StartSession(string region, bool arena = false)
    {
        var game = new RainWorldGame(arena);
        new GameSession(game);
        var room = new Room(game, new World(new Region(region)));
        return (new() { room = room }, new() { room = room }, new() { room = room });
    }

    [Fact]
    public void LoadingRegistersOptionsAndHooks()
    {
        // The stub's Edible is always true, so a false here shows that a hook replaced it.
        Options.S1.Value = false;
        Assert.False(StartSession("SL").Item1.Edible);
    }

    [Fact]
    public void OptionsTabBindsSixCheckBoxes()
    {
        Options.Initialize();
        var tab = Assert.Single(Options.Tabs);
        Assert.Equal("Options", tab.name);
        Assert.Equal(["S1", "S2", "N1", "N2", "O1", "O2"], tab.items.OfType<OpCheckBox>().Select(box => box.config.key));
    }

    [Fact]
    public void EdibleByRegionAsSetWhenSessionStarts()
    {
        foreach (var (region, option) in new[] { ("SL", Options.S1), ("LC", Options.N1), ("SU", Options.O1) })
            foreach (var edible in new[] { true, false })
            {
                option.Value = edible;
                var (moons, pebbles, _) = StartSession(region);
                // Flipping the option after the session starts must not change the answer: with
                // true set first, the neurons stay edible though the option now reads false.
                option.Value = !edible;
                Assert.Equal(edible, moons.Edible);
                Assert.Equal(edible, pebbles.Edible);
            }
    }

    [Fact]
    public void ThrowableByRegion()
    {
        foreach (var (region, option) in new[] { ("SL", Options.S2), ("RM", Options.N2), ("CC", Options.O2) })
            foreach (var throwable in new[] { true, false })
            {
                var (moons, pebbles, player) = StartSession(region);
                // Here the option is set after the session starts and the answer follows it, so
                // throwability is read at each call.
                option.Value = throwable;
                Assert.Equal(throwable, player.IsObjectThrowable(moons));
                Assert.Equal(throwable, player.IsObjectThrowable(pebbles));
            }
    }

    [Fact]
    public void FivePebblesNeuronSwallowableWhereInedible()
    {
        foreach (var (region, option) in new[] { ("SL", Options.S1), ("DM", Options.N1), ("HI", Options.O1) })
            foreach (var edible in new[] { true, false })
            {
                option.Value = edible;
                var (moons, pebbles, player) = StartSession(region);
                // In these regions Pebbles' neuron is swallowable exactly when the option makes
                // neurons inedible, while Moon's stays unswallowable as in the stub.
                Assert.Equal(!edible, player.CanBeSwallowed(pebbles));
                Assert.False(player.CanBeSwallowed(moons));
            }
    }

    [Fact]
    public void ArenaAndUnlistedRegionsKeepGameAnswers()
    {
        (Options.S1.Value, Options.N1.Value, Options.O1.Value) = (false, false, false);
        (Options.S2.Value, Options.N2.Value, Options.O2.Value) = (true, true, true);
        // An arena session in a listed region and an unlisted region keep the stub's answers,
        // though the options are set opposite to them.
        foreach (var (region, arena) in new[] { ("SL", true), ("XX", false) })
        {
            var (moons, pebbles, player) = StartSession(region, arena);
            Assert.True(moons.Edible && pebbles.Edible);
            Assert.False(player.IsObjectThrowable(moons) || player.CanBeSwallowed(pebbles));
        }
    }
}
