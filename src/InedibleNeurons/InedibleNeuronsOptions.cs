/*
 * Holds the mod's six boolean settings and builds their Remix options tab. Each row covers one
 * region group, the SL row and the two list rows used by the plugin, and each has an edible and a
 * throwable checkbox. The plugin reads S1, N1 and O1 at session start and S2, N2 and O2 on each
 * throw check.
 */
using BepInEx.Logging;
using Menu.Remix.MixedUI;

namespace InedibleNeurons
{
    public class InedibleNeuronsOptions : OptionInterface
    {
        public readonly Configurable<bool> S1;
        public readonly Configurable<bool> S2;
        public readonly Configurable<bool> N1;
        public readonly Configurable<bool> N2;
        public readonly Configurable<bool> O1;
        public readonly Configurable<bool> O2;
        private readonly ManualLogSource Logger;

        private UIelement[] UIArrPlayerOptions;

        readonly float vspace = 30;
        readonly float hspace = 50;
        
        public InedibleNeuronsOptions(InedibleNeurons modInstance, ManualLogSource loggerSource)
        {
            Logger = loggerSource;
            // Defaults: SL is throwable but not edible, spawn regions are both, and every other
            // listed region is neither.
            S1 = config.Bind("S1", false);
            S2 = config.Bind("S2", true);
            N1 = config.Bind("N1", true);
            N2 = config.Bind("N2", true);
            O1 = config.Bind("O1", false);
            O2 = config.Bind("O2", false);
        }

        public float getHSpace(float input)
        {
            // Maps a column index to an x position, so column 3 gives 10 + 50*3 = 160 and column 4
            // gives 210.
            float output = 10 + hspace * input;
            return output;
        }

        public float getVSpace(float input)
        {
            // Rows run downward, so row 0 gives 520 and row 3 gives 520 - 90 = 430, leaving the
            // title at 550 above them.
            float output = 520 - vspace * input;
            return output;
        }

        public override void Initialize()
        {

            OpTab tab1 = new(this, "Options");
            Tabs = new OpTab[] {tab1};


            // Column 3 holds the edible settings (S1, N1, O1) and column 4 the throwable ones (S2,
            // N2, O2). Rows 1 to 3 match the plugin's SL check, spawnRegions and otherRegions.
            UIArrPlayerOptions = new UIelement[]
            {
                new OpLabel(10, 550, "Options", true),
                new OpLabel(getHSpace(0f), getVSpace(0), "Region"),
                new OpLabel(getHSpace(3f), getVSpace(0), "Edible?"),
                new OpLabel(getHSpace(4f), getVSpace(0), "Throwable?"),

                new OpLabel(getHSpace(0), getVSpace(1), "Shoreline:"),
                new OpLabel(getHSpace(0), getVSpace(2), "Where Neurons Spawn:"),
                new OpLabel(getHSpace(0), getVSpace(3), "Everywhere Else:"),

                new OpCheckBox(S1, getHSpace(3f), getVSpace(1)),
                new OpCheckBox(S2, getHSpace(4f), getVSpace(1)),

                new OpCheckBox(N1, getHSpace(3f), getVSpace(2)),
                new OpCheckBox(N2, getHSpace(4f), getVSpace(2)),

                new OpCheckBox(O1, getHSpace(3f), getVSpace(3)),
                new OpCheckBox(O2, getHSpace(4f), getVSpace(3)),
            };

            tab1.AddItems(UIArrPlayerOptions);
        }
    }
}
