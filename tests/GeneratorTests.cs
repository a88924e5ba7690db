/*
 * Tests the filter generator end to end. Each test makes a fresh working folder, writes a weapon
 * price file to data\ninja.weapon.json, runs Gen with a threshold of 10 and reads back
 * gen\EXPENSIVE_UNIQUE.filter. Weapon and Prices build that JSON, and Section builds the exact
 * expected text from a base-type list plus the fixed Tail.
 */
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Xunit;

namespace PoE_MxFilterGen
{
    public class GeneratorTests
    {
        private const string Tail = "    Rarity = Unique\r\n    SetTextColor 222 95 0\r\n    SetBackgroundColor 255 255 255\r\n    SetBorderColor 180 96 0\r\n    SetFontSize 45\r\n    CustomAlertSound \"mx_chase.mp3\"\r\n    MinimapIcon 0 White Star\r\n    PlayEffect White";

        private static string Section(string baseTypes)
        {
            return string.Format("# Section: EXPENSIVE_UNIQUE\r\n\r\nShow\r\n    BaseType{0}\r\n{1}", baseTypes, Tail);
        }

        private static string Weapon(string baseType, int links, double chaosValue)
        {
            // InvariantCulture writes 120.5 as 120.5; a comma-decimal culture would write 120,5
            // and break the JSON.
            return string.Format(CultureInfo.InvariantCulture, "{{\"baseType\":\"{0}\",\"links\":{1},\"chaosValue\":{2}}}", baseType, links, chaosValue);
        }

        private static string Prices(params string[] weapons)
        {
            return "{\"lines\":[" + string.Join(",", weapons) + "]}";
        }

        // A fresh working folder with data\ and gen\, holding the given price file when it is not null.
        private static void NewFolder(string json)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            Directory.CreateDirectory(Path.Combine(folder, "gen"));
            // Gen and Run use relative paths, so the current directory sets where they read and
            // write, and a new Guid folder keeps each test's files apart.
            Directory.SetCurrentDirectory(folder);
            if (json != null)
            {
                WriteData(json);
            }
        }

        private static void WriteData(string json)
        {
            File.WriteAllText("data/ninja.weapon.json", json);
        }

        private static string Run()
        {
            Generator.Gen("EXPENSIVE_UNIQUE", "api", "Standard", 10, 0, 0);
            return File.ReadAllText("gen/EXPENSIVE_UNIQUE.filter");
        }

        [Fact]
        public void ListsEachQualifyingBaseTypeOnce()
        {
            NewFolder(Prices(
                Weapon("Infernal Sword", 0, 120.5),
                Weapon("Infernal Sword", 5, 40),
                Weapon("Judgement Staff", 2, 10),
                Weapon("Imperial Bow", 6, 900),
                Weapon("Siege Axe", 0, 9.99)));
            // With threshold 10, Infernal Sword passes on 120.5 and Judgement Staff on exactly 10,
            // while Siege Axe fails at 9.99. The 5- and 6-link lines are left out even at 900, and
            // the repeated name appears once.
            Assert.Equal(Section(" \"Infernal Sword\" \"Judgement Staff\""), Run());
        }

        [Fact]
        public void RerunHoldsOneSectionOfTheSecondCallOnly()
        {
            NewFolder(Prices(Weapon("Infernal Sword", 0, 50)));
            Run();
            WriteData(Prices(Weapon("Infernal Sword", 0, 5), Weapon("Siege Axe", 1, 30)));
            // Infernal Sword now fails at 5, so the file holds only the second call's result.
            Assert.Equal(Section(" \"Siege Axe\""), Run());
        }

        [Fact]
        public void NoQualifyingLineWritesEmptyBaseType()
        {
            NewFolder(Prices(Weapon("Siege Axe", 0, 1)));
            Assert.Equal(Section(" \"\""), Run());
        }

        [Fact]
        public void MissingOrMalformedDataThrowsAndWritesNothing()
        {
            NewFolder(null);
            Assert.Throws<FileNotFoundException>(() => Run());
            WriteData("{\"lines\":[");
            Assert.Throws<JsonSerializationException>(() => Run());
            // Neither failed call leaves a filter behind.
            Assert.False(File.Exists("gen/EXPENSIVE_UNIQUE.filter"));
        }
    }
}
