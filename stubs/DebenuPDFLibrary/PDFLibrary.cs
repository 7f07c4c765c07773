// Stand-in for the vendor's Debenu PDF Library 11.12 (DebenuPDFLibraryDLL1112.PDFLibrary):
// the members VPdfAddSign calls, doing the PDF work with PDFsharp. Return values follow the
// vendor's convention of 1 for success and 0 for failure. The licence check stays in force:
// UnlockKey accepts no key and Unlocked() answers 0, unless a test unlocks the stand-in itself.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DebenuPDFLibraryDLL1112
{
    public class PDFLibrary
    {
        /// <summary>Set only by the tests' own call: the stand-in then answers as unlocked.</summary>
        internal static bool unlockedByTest;

        static int nextInstanceID;

        readonly DLL dll;
        readonly Dictionary<int, PdfDocument> documents = new Dictionary<int, PdfDocument>();
        readonly Dictionary<string, List<string>> fileLists = new Dictionary<string, List<string>>();
        int selectedDocument;
        int nextDocumentID = 1;
        XImage selectedImage;
        int origin;

        public PDFLibrary(string dllFileName)
        {
            dll = new DLL(dllFileName);
            dll.RegisterForShutdown(++nextInstanceID);
        }

        public bool LibraryLoaded()
        {
            return dll != null;
        }

        public int UnlockKey(string licenseKey)
        {
            return Unlocked();
        }

        public int Unlocked()
        {
            return unlockedByTest ? 1 : 0;
        }

        public int SetDPLRFileName(string dplrFileName)
        {
            return 1;
        }

        /// <summary>Rendering is PDFsharp's own: every renderer the caller asks for is the one selected.</summary>
        public int SelectRenderer(int renderer)
        {
            return renderer;
        }

        public int LoadFromFile(string fileName, string password)
        {
            if (Unlocked() == 0 || !File.Exists(fileName))
                return 0;
            selectedDocument = nextDocumentID++;
            documents[selectedDocument] = Open(fileName, password, PdfDocumentOpenMode.Modify);
            return 1;
        }

        public int SelectedDocument()
        {
            return selectedDocument;
        }

        public int PageCount()
        {
            PdfDocument document;
            return documents.TryGetValue(selectedDocument, out document) ? document.PageCount : 0;
        }

        public int RemoveDocument(int documentID)
        {
            PdfDocument document;
            if (!documents.TryGetValue(documentID, out document))
                return 0;
            document.Dispose();
            documents.Remove(documentID);
            if (selectedDocument == documentID)
                selectedDocument = 0;
            return 1;
        }

        /// <summary>Reads the whole file first, so that the document can be saved over it.</summary>
        static PdfDocument Open(string fileName, string password, PdfDocumentOpenMode mode)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
                return PdfReader.Open(stream, password, mode);
        }

        /// <summary>Writes the pages of a range such as "2" or "1-3,5" to a new file.</summary>
        public int ExtractFilePages(string inputFileName, string password, string outputFileName, string rangeList)
        {
            if (Unlocked() == 0 || !File.Exists(inputFileName))
                return 0;
            using (var input = Open(inputFileName, password, PdfDocumentOpenMode.Import))
            using (var output = new PdfDocument())
            {
                foreach (string range in rangeList.Split(','))
                {
                    string[] ends = range.Split('-');
                    int first = Convert.ToInt32(ends[0].Trim());
                    int last = ends.Length > 1 ? Convert.ToInt32(ends[1].Trim()) : first;
                    for (int page = first; page <= last && page <= input.PageCount; page++)
                        output.AddPage(input.Pages[page - 1]);
                }
                if (output.PageCount == 0)
                    return 0;
                output.Save(outputFileName);
            }
            return 1;
        }

        public int AddImageFromFile(string fileName, int options)
        {
            if (Unlocked() == 0 || !File.Exists(fileName))
                return 0;
            selectedImage = XImage.FromFile(fileName);
            return 1;
        }

        public int ImageWidth()
        {
            return selectedImage == null ? 0 : selectedImage.PixelWidth;
        }

        public int ImageHeight()
        {
            return selectedImage == null ? 0 : selectedImage.PixelHeight;
        }

        /// <summary>0: coordinates from the bottom left of the page; 1: from the top left.</summary>
        public int SetOrigin(int newOrigin)
        {
            origin = newOrigin;
            return 1;
        }

        /// <summary>Draws the selected image on the first page of the selected document; points.</summary>
        public int DrawImage(double left, double top, double width, double height)
        {
            PdfDocument document;
            if (selectedImage == null || !documents.TryGetValue(selectedDocument, out document) || document.PageCount == 0)
                return 0;
            PdfPage page = document.Pages[0];
            using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                double y = origin == 1 ? top : page.Height.Point - top;
                gfx.DrawImage(selectedImage, left, y, width, height);
            }
            return 1;
        }

        public int SaveToFile(string fileName)
        {
            PdfDocument document;
            if (!documents.TryGetValue(selectedDocument, out document))
                return 0;
            document.Save(fileName);
            return 1;
        }

        public int AddToFileList(string listName, string fileName)
        {
            List<string> list;
            if (!fileLists.TryGetValue(listName, out list))
                fileLists[listName] = list = new List<string>();
            list.Add(fileName);
            return list.Count;
        }

        /// <summary>Joins the files of a list, in order, into one; nothing is written for an empty list or a missing file.</summary>
        public int MergeFileList(string listName, string outputFileName)
        {
            List<string> list;
            if (Unlocked() == 0 || !fileLists.TryGetValue(listName, out list) || list.Count == 0 || !list.TrueForAll(File.Exists))
                return 0;
            using (var output = new PdfDocument())
            {
                foreach (string fileName in list)
                    using (var input = Open(fileName, "", PdfDocumentOpenMode.Import))
                        foreach (PdfPage page in input.Pages)
                            output.AddPage(page);
                output.Save(outputFileName);
            }
            fileLists.Remove(listName);
            return 1;
        }
    }
}
