// Stand-in for the vendor's Debenu PDF Library 11.12 (DebenuPDFLibraryDLL1112): the part of
// DLL that DebenuPDFLibraryDLL1112/src/DLL.cs leaves out. The vendor's DLL loads the native
// library; here the PDF work is handed on to PDFsharp, so DLL only keeps the instances to shut
// down.
using System.Collections.Generic;

namespace DebenuPDFLibraryDLL1112
{
    internal partial class DLL
    {
        public readonly string dllFileName;

        public DLL(string dllFileName)
        {
            this.dllFileName = dllFileName;
            shutDownList = new List<int>();
        }
    }
}
