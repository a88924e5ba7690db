/*
 * Builds a loot-filter section that highlights unique weapons worth at least uniqueValue chaos.
 * Gen reads weapon prices from data/ninja.weapon.json into a RootWeapon, collects each qualifying
 * base type once into the static iB string, then writes one Show block using that list to
 * gen\<section>.filter. The surrounding classes only mirror the JSON shape for deserialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PoE_MxFilterGen
{
    public class Sparkline
    {
        public IList<object> data { get; set; }
        public double totalChange { get; set; }
    }

    public class LowConfidenceSparkline
    {
        public IList<object> data { get; set; }
        public double totalChange { get; set; }
    }

    public class ImplicitModifier
    {
        public string text { get; set; }
        public bool optional { get; set; }
    }

    public class ExplicitModifier
    {
        public string text { get; set; }
        public bool optional { get; set; }
    }

    public class Translations
    {
    }

    public class Language
    {
        public string name { get; set; }
        public Translations translations { get; set; }
    }

    /// <summary>
    /// One priced entry; Gen reads only baseType, links and chaosValue.
    /// </summary>
    public class Line
    {
        public string baseType { get; set; }
        public int links { get; set; }
        public double chaosValue { get; set; }
        public Sparkline sparkline { get; set; }
        public LowConfidenceSparkline lowConfidenceSparkline { get; set; }
        public IList<ImplicitModifier> implicitModifiers { get; set; }
        public IList<ExplicitModifier> explicitModifiers { get; set; }
    }

    public class RootWeapon
    {
        public IList<Line> lines { get; set; }
        public Language language { get; set; }
    }

    internal class Generator
    {
        /// <summary>
        /// Accumulates the BaseType arguments, each as a leading space plus a quoted name. It is
        /// static, so Gen clears it first to avoid carrying names over from an earlier call.
        /// </summary>
        private static string iB;

        public static void Gen(string section, string api, string league, int uniqueValue, int fossilValue, int cardValue)
        {
            Generator.iB = null;
            List<string> list = new List<string>();
            RootWeapon weaponPrices = JsonConvert.DeserializeObject<RootWeapon>(File.ReadAllText("data/ninja.weapon.json", Encoding.UTF8));
            foreach (Line current in weaponPrices.lines)
            {
                // Entries with six links are skipped; links 5 or fewer pass.
                if (current.links <= 5)
                {
                    // The int threshold is compared as a double: with uniqueValue 50, chaosValue
                    // 49.5 is dropped and 50 is kept.
                    if (current.chaosValue >= uniqueValue)
                    {
                        // Several uniques can share a base type, so the list keeps each name out
                        // of iB more than once.
                        if (!list.Contains(current.baseType))
                        {
                            list.Add(current.baseType);
                            Generator.iB += string.Format(" \"{0}\"", current.baseType);
                        }
                    }
                }
            }
            // With no match iB stays null; an empty quoted name still gives BaseType an argument.
            if (Generator.iB == null)
            {
                Generator.iB = " \"\"";
            }
            string fileName = "gen\\" + section + ".filter";
            // WriteAllText replaces any earlier file, and the appends that follow add
            // CRLF-terminated lines; the gen directory must already exist.
            File.WriteAllText(fileName, string.Format("# Section: {0}", section) + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "Show" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    BaseType" + Generator.iB + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    Rarity = Unique" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    SetTextColor 222 95 0" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    SetBackgroundColor 255 255 255" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    SetBorderColor 180 96 0" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    SetFontSize 45" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    CustomAlertSound \"mx_chase.mp3\"" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    MinimapIcon 0 White Star" + "\r\n", Encoding.UTF8);
            File.AppendAllText(fileName, "    PlayEffect White", Encoding.UTF8);
        }
    }
}
