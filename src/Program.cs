using System.IO;

namespace PoE_MxFilterGen
{
    internal class Program
    {
        public static void Main(string[] args)
        {
            // The generator writes into gen\ and does not create it.
            Directory.CreateDirectory("gen");
            Generator.Gen(args[0], args[1], args[2], int.Parse(args[3]), int.Parse(args[4]), int.Parse(args[5]));
        }
    }
}
