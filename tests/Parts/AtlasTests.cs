/*
 * Runs a README sample that prints each atlas with its sprites from AtlasAssemblyData, captures
 * the console and checks the lines.
 */
using System;
using System.IO;
using Xunit;

namespace Courage.Tests.Parts
{
    public class AtlasTests : PartsTest
    {
        // The README's example, as it is written there.
        static void ReadmeExample()
        {
            // Each data line holds the atlas name and then its sprites, separated by semicolons.
            foreach (var line in AtlasAssemblyData.Data.Split('\n'))
            {
                var names = line.Split(';');
                // Joining from index 1 skips the name, so "EngineIconsAtlas;Engine" prints
                // "EngineIconsAtlas: Engine".
                Console.WriteLine(names[0] + ": " + string.Join(", ", names, 1, names.Length - 1));
            }
            // The test expects the constant's value to be "bike_icon_red".
            Console.WriteLine(BikeIconsAtlas.bike_icon_red);
        }

        [Fact]
        public void Readme_example_lists_each_atlas_with_its_sprites()
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            // finally restores the console even if the sample throws.
            try { ReadmeExample(); } finally { Console.SetOut(console); }
            var lines = output.ToString().Split(Environment.NewLine);
            Assert.Equal("EngineIconsAtlas: Engine", lines[0]);
            Assert.Equal("BikeUIColorSelectorAtlas: ColorOrange, ColorRed", lines[1]);
            Assert.Equal("bike_icon_red", lines[6]);
        }
    }
}
