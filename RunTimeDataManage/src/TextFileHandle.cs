/*
 * Loads a document description from an INI file and then searches the document's per-page text
 * files. The INI supplies a page count, one text file per page, resolutions, a document name and a
 * template path. In each page file only lines containing "charset:" are used: the first two
 * comma-separated fields are taken as x and y, and the text is taken from between the first pair
 * of double quotes. Coordinates are divided by scales derived from the resolutions, so search
 * boxes and returned positions are both in scaled units. The searches read the page path array
 * that the constructor fills, and the static IsInitialized flag reports whether construction fully
 * succeeded. SignBox and SignBox_SortByCords describe page rectangles and put them in order.
 */
namespace RunTimeDataManage
{
    using System.IO;

    using System.Text;

    using System;

    using System.Collections.Generic;

    using System.Linq;

    using System.Text;
    using System.Windows.Forms;
    using RunTimeFindTmplt;

    // Text file handler
    public class TextFileHandle
    {
        /// <summary>
        /// Index 0 holds page 1; the searches take 1-based page numbers and subtract 1.
        /// </summary>
        private string[] txtFilePath;
        /// <summary>
        /// Set only when the constructor is asked to build paths; otherwise it stays null.
        /// </summary>
        private string multiPageTiffPath;
        private string iniFilePath;
        /// <summary>
        /// Divisor for raw x values from the page files: horizontal resolution / 100, clamped to at
        /// least 1.
        /// </summary>
        private int HorizentaScale = 1;
        /// <summary>
        /// Divisor for raw y values, derived the same way from the vertical resolution.
        /// </summary>
        private int VerticalScale = 1;
        /// <summary>
        /// Keeps this text when the [RunTime] TemplatePath key is absent, because IniReadValue
        /// returns the same text as its default.
        /// </summary>
        private string templtPath = "ErrorNoValueFound";

        /// <summary>
        /// Static, so it is shared by all instances and reflects only the most recent constructor
        /// run.
        /// </summary>
        public static bool IsInitialized;
    
        /// <summary>
        /// Read from [TXT] Count; it bounds the page loops of the cashTrig methods.
        /// </summary>
        private int nmOfPgs;
        private string docName;
        

        public String DocName
        {
            get 
            { 
                return docName; 
            }
        }
        public int NmOfPgs
        {
            get 
            { 
                return nmOfPgs; 
            }
        }
        public String MultiPageTiffPath
        {
            get 
            { 
                return multiPageTiffPath; 
            }
        }
        public String IniFilePath
        {
            get 
            { 
                return iniFilePath; 
            }
        }
        public String TempltPath
        {
            get 
            { 
                return templtPath;
            }
        }

        /// <summary>
        /// Reads the INI in a fixed order and stops at the first problem with a message box,
        /// leaving IsInitialized false and the later fields unset. BuildPath decides two things:
        /// whether page file names are taken relative to the INI file's folder, and whether the TIF
        /// path is derived and checked.
        /// </summary>
        public TextFileHandle(String IniFilePath, bool BuildPath)
        {
            IniFile ifl = new IniFile(IniFilePath);
            
            String ifDirName = Path.GetDirectoryName(IniFilePath);
            String strRdVl= ifl.IniReadValue("TXT", "Count");
            // IniReadValue returns "ErrorNoValueFound" for a missing key, so this text marks a
            // missing page count; the file's existence then tells a missing file apart from a
            // wrong format.
            if (strRdVl == "ErrorNoValueFound")
            {
                if (!File.Exists(IniFilePath))
                {
                    MessageBox.Show(String.Format("file {0} Not Found", IniFilePath), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(String.Format("Wrong Ini File Format (Key: \"Count\", Section: \"TXT\"), File Path = {0}", IniFilePath), 
                                    "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                IsInitialized = false;
                return;
            }
            // A non-numeric value makes Convert.ToInt32 throw out of the constructor instead of
            // showing a message.
            int NmOfPgs = Convert.ToInt32(strRdVl);
            this.nmOfPgs = NmOfPgs;

            docName = ifl.IniReadValue("Document", "Name");


            strRdVl = ifl.IniReadValue("Document", "HorizontalResolution");
		    
            // Integer division: 300 gives 3 and 200 gives 2, while anything below 200 ends at 1
            // after the clamp. A missing key yields "ErrorNoValueFound", which Convert.ToInt32
            // rejects with an exception.
            HorizentaScale = Convert.ToInt32(strRdVl) / 100;
		    if (HorizentaScale < 1)
		    {
		        HorizentaScale = 1;
		    }

            strRdVl = ifl.IniReadValue("Document", "VerticalResolution");

		    // Example: a vertical resolution of 600 makes every y read from the page files be
		    // divided by 6.
		    VerticalScale = Convert.ToInt32(strRdVl) / 100;
		    if (VerticalScale < 1)
		    {
		        VerticalScale = 1;
		    }

            templtPath = ifl.IniReadValue("RunTime", "TemplatePath");

            this.iniFilePath = IniFilePath;

            // Page files are listed under keys FILE0 to FILE(n-1) in [TXT]; with Count 3 these are
            // FILE0, FILE1 and FILE2.
            txtFilePath = new string[NmOfPgs];
            String strKeySrch;
            for (int i = 0; i < NmOfPgs; i ++)
            {                
                strKeySrch = "FILE" + i.ToString();
                txtFilePath[i] = ifl.IniReadValue("TXT", strKeySrch);

                if (BuildPath)
                {
                    // Path.Combine returns the second part unchanged when it is already rooted, so
                    // absolute entries still resolve.
                    txtFilePath[i] = Path.Combine(ifDirName, txtFilePath[i]);
                }
                
                // A missing FILE key yields "ErrorNoValueFound" as the path, which also fails this
                // check. Entries already filled stay in the array.
                if (!File.Exists(txtFilePath[i]))
                {
                    MessageBox.Show(String.Format("file {0} Not Found", txtFilePath[i]), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    IsInitialized = false;
                    return;
                }
            }

            if (BuildPath)
            {
                // Takes the document name up to its first dot and appends .TIF in the INI folder;
                // for example, "scan.part1.pdf" gives "scan.TIF".
                multiPageTiffPath = docName.Split('.')[0];
                multiPageTiffPath += ".TIF";
                multiPageTiffPath = Path.Combine(ifDirName, multiPageTiffPath);
                if (!File.Exists(multiPageTiffPath))
                {                    
                    MessageBox.Show(String.Format("file {0} Not Found", multiPageTiffPath), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    IsInitialized = false;
                    return;
                }
            }
            
            // Reached only when every required file exists.
            IsInitialized = true;
        }

        /// <summary>
        /// Collects the text of every marked line on the page whose scaled position lies inside the
        /// inclusive box, joining the pieces with single spaces in file order and counting them in
        /// Count. Returns String.Empty when nothing matched or when any exception occurred.
        /// </summary>
        public string searchTextFile(int PageNum, int xMin, int yMin, int xMax, int yMax, ref int Count)
        {
            string line;

            try
            {
                // An out-of-range PageNum throws and ends in the catch below. If opening fails
                // here, Count keeps the caller's value, because it is reset only afterwards.
                StreamReader file = new StreamReader(txtFilePath[PageNum - 1]);

                int pX, pY;
                // Start at -1 so the first hit never equals them.
                int lastPx = -1;
                int lastPy = -1;

                var strBdr = new StringBuilder("");
                Count = 0;
                while ((line = file.ReadLine()) != null)
                {
                    if (line.Contains("charset:"))
                    {
                        var trimText = line.Split(',');
                        // A line without numeric first and second fields throws, which abandons
                        // the whole page through the catch.
                        pX = Convert.ToInt32(trimText[0]) / HorizentaScale;
                        pY = Convert.ToInt32(trimText[1]) / VerticalScale;
                        if (xMin <= pX && pX <= xMax && yMin <= pY && pY <= yMax)
                        {
                            // Skips a line only when its scaled position equals that of the
                            // previously appended line. Scaling can merge positions: with a scale
                            // of 3, raw x values 360 and 362 both become 120, so a second line at
                            // the same y is dropped.
                            if (lastPx != pX || lastPy != pY)
                            {
                                var charArr = "\"".ToCharArray();
                                // After splitting on double quotes, element 1 is the text between
                                // the first two quotes.
                                trimText = line.Split(charArr);
                                Count++;
                                strBdr.Append(" " + trimText[1]);
                                lastPx = pX;
                                lastPy = pY;
                            }
                        }
                    }
                }

                var strAll = strBdr.ToString();

                if (strAll.Equals(""))
                {
                    return String.Empty;
                }

                // Removes the space added in front of the first piece.
                strAll = strAll.Trim();
                return strAll;
            }
            catch (Exception e)
            {
                // The exception is only written to the console; the caller sees String.Empty.
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }

            return String.Empty;
        }

        /// <summary>
        /// Works like the overload above but keeps no count. On an exception it returns null rather
        /// than String.Empty, so callers must handle both results.
        /// </summary>
        public string searchTextFile(int PageNum, int xMin, int yMin, int xMax, int yMax)
        {
		    string line;
            
            try
            {
                StreamReader file = new StreamReader(txtFilePath[PageNum - 1]);

		        int pX, pY;
		        int lastPx = -1;
		        int lastPy = -1;
                
                var strBdr = new StringBuilder("");
                while ((line = file.ReadLine()) != null)
                {
                    if (line.Contains("charset:"))
                    {
                        var trimText = line.Split(',');
                        pX = Convert.ToInt32(trimText[0]) / HorizentaScale;
                        pY = Convert.ToInt32(trimText[1]) / VerticalScale;
			            if (xMin <= pX && pX <= xMax && yMin <= pY && pY <= yMax)
			            {
                            if (lastPx != pX || lastPy != pY)
                            {
                                var charArr = "\"".ToCharArray();
                                trimText = line.Split(charArr);
                                strBdr.Append(" " + trimText[1]);
                                lastPx = pX;
                                lastPy = pY;
                            }
				            
			            }
                    }
                }

                var strAll = strBdr.ToString();

                if (strAll.Equals(""))
                {
                    return String.Empty;
                }

                strAll = strAll.Trim();
                return strAll;
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }

            // Reached only after an exception.
            return null;
        }

        /// <summary>
        /// Finds the first marked line on the page whose scaled position lies inside the inclusive
        /// box and returns that position. On false, whether from no match or from an exception,
        /// xOut and yOut are left untouched.
        /// </summary>
        public bool searchTextCoards(int PageNum, int xMin, int yMin, int xMax, int yMax, ref int xOut, ref int yOut)
        {
            string line;


            try
            {
                StreamReader file = new StreamReader(txtFilePath[PageNum - 1]);

                int pX, pY;

                while ((line = file.ReadLine()) != null)
                {
                    if (line.Contains("charset:"))
                    {
                        var trimText = line.Split(',');
                        pX = Convert.ToInt32(trimText[0]) / HorizentaScale;
                        pY = Convert.ToInt32(trimText[1]) / VerticalScale;
                        if (xMin <= pX && pX <= xMax && yMin <= pY && pY <= yMax)
                        {
                            xOut = pX;
                            yOut = pY;
                            return true;
                        }
                    }
                }



                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }

            return false;
        }

        /// <summary>
        /// Finds the first place on the page where the space-separated words of TrigWord appear in
        /// sequence in the lines' quoted text, possibly running on from one line into the next.
        /// xOut and yOut receive the scaled position of the line that holds the phrase's first
        /// word.
        /// </summary>
        public bool searchTextCoards(int PageNum, string TrigWord, ref int xOut, ref int yOut)
        {
            string line;

            try
            {
                string[] words = TrigWord.Split(' ');
                // tM1 counts the phrase words matched so far and carries over between lines; tM2
                // is where the current attempt starts in the current line's words.
                int tM1 = 0;
                int tM2 = 0;

                // Only lines containing one of these markers are searched, and the quoted text is
                // taken from after the marker.
                string tStrM1 = "charset: ansi: ";  // string to search
                string tStrM2 = "charset: hebrew: ";
                var wrdsFoundCache = new List<String>(words.Length);
            
                StreamReader file = new StreamReader(txtFilePath[PageNum - 1]);
            
                while ((line = file.ReadLine()) != null)
               {
                    if (line.Contains("charset:"))
                    {
                        int textStartM1 = line.IndexOf(tStrM1);
                        if (textStartM1 == -1)
                        {
                            textStartM1 = line.IndexOf(tStrM2);
                            if (textStartM1 == -1)
                            {
                                continue;
                            }
                        }
                        var diplText = line.Substring(textStartM1);
                        // Consecutive spaces produce empty words here, and these must match empty
                        // words in TrigWord.
                        var words1 = diplText.Split('"')[1].Split(' ');
                        var cordsCurr = line.Split(',');

                        for (tM2 = 0; tM2 < words1.Length; )
                        {
                            bool NotEq = false;
                            int tFndLen = tM2;
                            // Advances through the phrase and the line together until a mismatch,
                            // the end of the phrase or the end of the line.
                            for (; tM1 < words.Length && tFndLen < words1.Length; tM1++, tFndLen++)
                            {
                                if (words[tM1] != words1[tFndLen])
                                {
                                    NotEq = true;
                                    break;
                                }
                                // Records the position when the first phrase word matches, so the
                                // reported point is the phrase start even when the phrase ends on
                                // a later line. A failed partial match leaves its position in xOut
                                // and yOut.
                                if (tM1 == 0)
                                {
                                    xOut = Convert.ToInt32(cordsCurr[0]) / HorizentaScale;
                                    yOut = Convert.ToInt32(cordsCurr[1]) / VerticalScale;
                                }
                            }

                            // On a mismatch, the attempt restarts one word further along the line
                            // with tM1 at 0. If words were cached from an earlier line, the first
                            // cached word is dropped, and then leading cached words are dropped
                            // until the rest line up with the current line from word 0. If any
                            // cached words remain, tM1 is left at their count and the line is
                            // rescanned from its start.
                            if (NotEq)
                            {
                                tM2++;
                                tM1 = 0;
                                if (wrdsFoundCache.Count != 0)
                                {
                                    wrdsFoundCache.RemoveAt(0);          // delete first word
                                    while (tM1 < wrdsFoundCache.Count)
                                    {
                                        if (words1[tM1] != wrdsFoundCache[tM1])
                                        {
                                            wrdsFoundCache.RemoveAt(0);
                                            tM1 = 0;
                                        }
                                        else
                                        {
                                            tM1++;
                                        }
                                    }
                                    if (tM1 != 0)
                                    {
                                        tM2 = 0;    // start read cache
                                    }
                                }    
                            }
                            else
                            {
                                // The whole phrase matched.
                                if (tM1 == words.Length)
                                {
                                    return true;
                                }
                                else if (tFndLen == words1.Length)
                                {
                                    // The line ran out mid-phrase, so the matched phrase words are
                                    // cached and tM1 is kept for the next line. Example: for
                                    // "Total Amount" with lines "Net Total" and "Amount Due",
                                    // "Total" matches at the end of the first line, and "Amount"
                                    // opens the second line and completes the phrase; the first
                                    // line's position is reported.
                                    wrdsFoundCache.Clear();
                                    for (var tWrlCch = 0; tWrlCch < tM1; tWrlCch++)
                                    {
                                        wrdsFoundCache.Add(words[tWrlCch]);
                                    }
                                    tM2 = 0;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }

            // Reached when no line completes the phrase, or after an exception.
            return false;
        }

        /// <summary>
        /// Finds occurrences of TrigWord on every page, including words split into consecutive
        /// pieces. For each hit it appends the 1-based page, x and y to the three lists in
        /// parallel. The lists are not cleared first. Each page has its own try block, so a failing
        /// page is logged and the next page is still searched.
        /// </summary>
        public void cashTrigCoordsChar(string TrigWord,
            ref List<Int32> pgNumL,
            ref List<Int32> xOutL,
            ref List<Int32> yOutL)
        {
            int pX = 0, pY = 0;

            String[] wrdA = TrigWord.Split(' ');
            int tM1 = 0;
            int tM2 = 0;

            String tStrM1 = "charset: ansi: ";  // string to search
            String tStrM2 = "charset: hebrew: ";

            var wrdsFoundCache = new List<string>(wrdA.Length);

            for (int pgNum = 1; pgNum <= nmOfPgs; pgNum++)
            {

                try
                {
                    // First pass: one entry for every word of every marked line, each carrying its
                    // line's scaled position.
                    var CndtrLst = new List<cashTextCoards>();

                    tM1 = 0;
                    tM2 = 0;

                    wrdsFoundCache.Clear();

                    StreamReader file = new StreamReader(txtFilePath[pgNum - 1]);

                    bool bEqual = false;
                    string line;
                    while ((line = file.ReadLine()) != null)
                    {
                        if (line.Contains("charset:"))
                        {
                            int textStartM1 = line.IndexOf(tStrM1);
                            if (textStartM1 == -1)
                            {
                                textStartM1 = line.IndexOf(tStrM2);
                                if (textStartM1 == -1)
                                {
                                    continue;
                                }
                            }
                            var diplText = line.Substring(textStartM1);
                            var words1All = diplText.Split('"')[1].Split(' ');
                            var cordsCurr = line.Split(',');

                            pX = Convert.ToInt32(cordsCurr[0]) / HorizentaScale;
                            pY = Convert.ToInt32(cordsCurr[1]) / VerticalScale;

                            tM1 = 0;
                            for (; tM1 < words1All.Length; tM1++)
                            {
                                CndtrLst.Add(new cashTextCoards(words1All[tM1], pX, pY));
                            }
                        }
                    }
                    file.Close();

                    int iR2;
                    String cTxt;
                    string wCmpr;
                    int cdY;
                    char[] charZ = " ".ToCharArray();

                    // Second pass: walks the entries in page order, with tM2 as the index of the
                    // next phrase word to match.
                    for (int tMdRgn2 = 0; tMdRgn2 < CndtrLst.Count; tMdRgn2++)
                    {
                        cTxt = CndtrLst[tMdRgn2].TextWord;
                        wCmpr = cTxt.TrimStart(charZ);
                        cdY = CndtrLst[tMdRgn2].CoordY;
                        bEqual = false;

                        pX = CndtrLst[tMdRgn2].CoordX;
                        pY = CndtrLst[tMdRgn2].CoordY;

                        // An exact match advances the phrase. Completing the phrase records a hit
                        // at the position of the word that finished it, and the phrase restarts.
                        if (wrdA[tM2] == wCmpr)
                        {
                            tM2++;
                            if (tM2 == wrdA.Length)
                            {
                                bEqual = true;
                                tM2 = 0;
                            }
                        }
                        else
                        {

                            // The entry is a leading piece of the expected word. The following
                            // entries are consumed while each one is a prefix of the remaining
                            // text. A hit is taken when an entry equals the whole remainder on the
                            // same y as the first piece; this resets tM2 whatever phrase words
                            // remain, and intermediate pieces are not checked for y. Example:
                            // expected "Total" with entries "To" and then "tal" on one y gives a
                            // hit at the position of "To".
                            if (wrdA[tM2].StartsWith(wCmpr))
                            {
                                int tRstrtPstn = wCmpr.Length;
                                string rstrt = wrdA[tM2].Substring(tRstrtPstn);
                                for (iR2 = (tMdRgn2 + 1); !bEqual && iR2 < CndtrLst.Count; iR2++)
                                {
                                    if (rstrt == CndtrLst[iR2].TextWord && cdY == CndtrLst[iR2].CoordY)
                                    {
                                        WinDLL.PutMessage(WinDLL.INF_MESSAGE, WinDLL.frmtDebugMessage("Is equal (2)."));
                                        bEqual = true;
                                        tM2 = 0;
                                        break;
                                    }
                                    else
                                    {
                                        if (!rstrt.StartsWith(CndtrLst[iR2].TextWord))
                                        {
                                            break;
                                        }
                                        tRstrtPstn += CndtrLst[iR2].TextWord.Length;
                                        rstrt = wrdA[tM2].Substring(tRstrtPstn);
                                    }
                                }
                            }
                            else
                            {
                                // Any other word resets matching to the first phrase word; the
                                // current word is not tested again as a new start.
                                tM2 = 0;
                            }
                        }

                        // pX and pY come from the entry at tMdRgn2, so a hit built from pieces
                        // reports the first piece's position.
                        if (bEqual)
                        {
                            xOutL.Add(pX);
                            yOutL.Add(pY);
                            pgNumL.Add(pgNum);
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("The file could not be read:");
                    Console.WriteLine(e.Message);
                }
            }


        }

        /// <summary>
        /// Uses the same phrase matching as searchTextCoards(int, string, ...), but covers every
        /// page and collects every occurrence into the three parallel lists instead of returning
        /// the first. Matching state and the cache are reset for each page, so a phrase never spans
        /// two pages.
        /// </summary>
        public void cashTrigCoords(string TrigWord,
            ref List<Int32> pgNumL,
            ref List<Int32> xOutL,
            ref List<Int32> yOutL)
        {
            int pX = 0, pY = 0;

            String[] wrdA = TrigWord.Split(' ');
            int tM1 = 0;
            int tM2 = 0;

            String tStrM1 = "charset: ansi: ";  // string to search
            String tStrM2 = "charset: hebrew: ";

            var wrdsFoundCache = new List<string>(wrdA.Length);

            for (int pgNum = 1; pgNum <= nmOfPgs; pgNum++)
            {

                try
                {
                    tM1 = 0;
                    tM2 = 0;

                    wrdsFoundCache.Clear();

                    StreamReader file = new StreamReader(txtFilePath[pgNum - 1]);

                    string line;
                    while ((line = file.ReadLine()) != null)
                    {
                        if (line.Contains("charset:"))
                        {
                            int textStartM1 = line.IndexOf(tStrM1);
                            if (textStartM1 == -1)
                            {
                                textStartM1 = line.IndexOf(tStrM2);
                                if (textStartM1 == -1)
                                {
                                    continue;
                                }
                            }
                            var diplText = line.Substring(textStartM1);
                            var words1All = diplText.Split('"')[1].Split(' ');
                            var cordsCurr = line.Split(',');

                            // Each line is scanned from its first word, while tM1 may still hold
                            // progress carried over from the previous line.
                            tM2 = 0;
                            for (; tM2 < words1All.Length; )
                            {
                                bool NotEq = false;
                                int tFndLen = tM2;
                                for (; tM1 < wrdA.Length && tFndLen < words1All.Length; tM1++, tFndLen++)
                                {
                                    if (wrdA[tM1] != words1All[tFndLen])
                                    {
                                        NotEq = true;
                                        break;
                                    }
                                    if (tM1 == 0)
                                    {
                                        pX = Convert.ToInt32(cordsCurr[0]) / HorizentaScale;
                                        pY = Convert.ToInt32(cordsCurr[1]) / VerticalScale;
                                    }
                                }

                                if (NotEq)
                                {
                                    tM2++;
                                    tM1 = 0;
                                    if (wrdsFoundCache.Count != 0)
                                    {
                                        wrdsFoundCache.RemoveAt(0);          // delete first word
                                        while (tM1 < wrdsFoundCache.Count)
                                        {
                                            if (words1All[tM1] != wrdsFoundCache[tM1])
                                            {
                                                wrdsFoundCache.RemoveAt(0);
                                                tM1 = 0;
                                            }
                                            else
                                            {
                                                tM1++;
                                            }
                                        }
                                        if (tM1 != 0)
                                        {
                                            tM2 = 0;    // start read cache
                                        }
                                    }
                                }
                                else
                                {
                                    // Records the position of the line that holds the first word,
                                    // then restarts one word after this attempt's start with tM1
                                    // at 0, so overlapping occurrences are found too. For example,
                                    // "a a" in the text "a a a" gives two hits on that line.
                                    if (tM1 == wrdA.Length)
                                    {
                                        xOutL.Add(pX);
                                        yOutL.Add(pY);
                                        pgNumL.Add(pgNum);
                                        tM2++;
                                        tM1 = 0;
                                    }
                                    else if (tFndLen == words1All.Length)
                                    {
                                        // The line ended mid-phrase, so the matched phrase words
                                        // are cached and the search continues with the next line.
                                        wrdsFoundCache.Clear();
                                        for (var tWrlCch = 0; tWrlCch < tM1; tWrlCch++)
                                        {
                                            wrdsFoundCache.Add(wrdA[tWrlCch]);
                                        }
                                        tM2 = 0;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    file.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("The file could not be read:");
                    Console.WriteLine(e.Message);
                }
            }
        }



        /// <summary>
        /// Records a line's scaled position whenever the first word of its quoted text contains
        /// TrigWord as an ordinal, case-sensitive substring. That word comes from splitting on
        /// spaces and never contains one, so a TrigWord with a space never matches. Each line adds
        /// at most one hit, appended to the caller's lists page by page.
        /// </summary>
        public void cashTrigCoords10(string TrigWord,
            ref List<Int32> pgNumL,
            ref List<Int32> xOutL,
            ref List<Int32> yOutL)
        {

            int pX = 0, pY = 0;

            String[] wrdA = TrigWord.Split(' ');

            String tStrM1 = "charset: ansi: ";  // string to search
            String tStrM2 = "charset: hebrew: ";

            var wrdsFoundCache = new List<string>(wrdA.Length);

            for (int pgNum = 1; pgNum <= nmOfPgs; pgNum++)
            {

                try
                {

                    wrdsFoundCache.Clear();

                    StreamReader file = new StreamReader(txtFilePath[pgNum - 1]);

                    string line;
                    while ((line = file.ReadLine()) != null)
                    {
                        if (line.Contains("charset:"))
                        {
                            int textStartM1 = line.IndexOf(tStrM1);
                            if (textStartM1 == -1)
                            {
                                textStartM1 = line.IndexOf(tStrM2);
                                if (textStartM1 == -1)
                                {
                                    continue;
                                }
                            }
                            var diplText = line.Substring(textStartM1);
                            var words1All = diplText.Split('"')[1].Split(' ');
                            var cordsCurr = line.Split(',');
                            if (words1All[0].Contains(TrigWord))
                            {
                                pX = Convert.ToInt32(cordsCurr[0]) / HorizentaScale;
                                pY = Convert.ToInt32(cordsCurr[1]) / VerticalScale;
                                xOutL.Add(pX);
                                yOutL.Add(pY);
                                pgNumL.Add(pgNum);
                            }

                        }

                    }
                    file.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("The file could not be read:");
                    Console.WriteLine(e.Message);
                }
            }
        }
    }

    /// <summary>
    /// Holds a rectangle and its page number in public fields, exactly as given to the constructor.
    /// </summary>
    class SignBox
    {
        public Int32 xMax;
        public Int32 xMin;
        public Int32 yMax;
        public Int32 yMin;

        public Int32 pageNm;

        public SignBox(Int32 xMin, Int32 yMin, Int32 xMax, Int32 yMax, Int32 pageNm)
        {
            this.xMin = xMin;
            this.yMin = yMin;
            this.xMax = xMax;
            this.yMax = yMax;
            this.pageNm = pageNm;
        }
    }
    /// <summary>
    /// Orders boxes by page, then yMin, then xMin, all ascending. Example: a box on page 1 at y 50,
    /// x 300 comes before one on page 1 at y 80, x 10; boxes with equal page, yMin and xMin compare
    /// as 0.
    /// </summary>
    class SignBox_SortByCords : IComparer<SignBox>
    {
        public Int32 Compare(SignBox sB1, SignBox sB2)
        {
            if (sB1.pageNm > sB2.pageNm) return 1;
		    if (sB1.pageNm < sB2.pageNm) return -1;
		    if (sB1.yMin > sB2.yMin) return 1;
		    if (sB1.yMin < sB2.yMin) return -1;
		    if (sB1.xMin > sB2.xMin) return 1;
		    if (sB1.xMin < sB2.xMin) return -1;
		    return 0;
        }

    }
}
