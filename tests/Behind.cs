using System;
using System.Linq;
using System.Reflection;

namespace VPsign.Tests
{
    /// <summary>
    /// Starts a program of the install folder behind the licence check of the stand-in PDF library:
    /// the tests' own call unlocks it, then the program runs from its Main as usual.
    /// VPsign.Tests.exe &lt;program.exe&gt; [arguments]
    /// </summary>
    static class Behind
    {
        static void Main(string[] args)
        {
            Assembly pdf = Assembly.LoadFrom(Run.Bin + "DebenuPDFLibraryDLL1112.dll");
            pdf.GetType("DebenuPDFLibraryDLL1112.PDFLibrary")
                .GetField("unlockedByTest", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            Assembly.LoadFrom(Run.Bin + args[0]).EntryPoint.Invoke(null, new object[] { args.Skip(1).ToArray() });
        }
    }
}
