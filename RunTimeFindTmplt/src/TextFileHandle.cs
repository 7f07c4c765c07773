/*
 * Loads the description of a printed document from an INI file: a page count, per-page text files
 * and TIFF images, a multipage TIFF, resolutions and paper size. It then answers location queries
 * against the per-page text files. The constructor must run first, because it fills the path
 * arrays and the resolution divisors that every search uses. It also sets the static IsInitialized
 * flag and page maximum, which all instances share. Each search reads one page's text file line by
 * line and keeps only lines containing "charset:". From each it parses the leading comma-separated
 * x and y, divides them by the scale divisors, and matches them against a rectangle or a word
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;



namespace RunTimeFindTmplt
{
    public class TextFileHandle
    {

        /// <summary>
        /// Static, so the most recent constructor to read a page count sets it for every instance.
        /// GetTiffPathLastPage and IsTextFilesValid depend on it.
        /// </summary>
        private static int maxPgNum;
        /// <summary>
        /// Indexed by page number minus one. Entries hold the TXT FILEn values and are joined to
        /// the INI file's directory only when the constructor's BuildPath is true.
        /// </summary>
        private string[] txtFilePath;
        /// <summary>
        /// TIFF paths exactly as read from the INI file. They are never joined to the directory.
        /// </summary>
        public string[] tifFilePath;
        private string multiPageTiffPath;

        private int nmOfPgs;
        public int MaxPgNum {
          get { return maxPgNum; }
        }
        public int NmOfPgs
        {
            get { return nmOfPgs; }
        }
        public string MultiPageTiffPath {
            get{ return multiPageTiffPath; }
        }

        private string iniFilePath;
        public string IniFilePath{
            get { return iniFilePath; }
        }
        /// <summary>
        /// pageNum is 1-based, so page 1 reads element 0. Returns empty while the static
        /// IsInitialized is false, and a page outside 1..count throws IndexOutOfRangeException.
        /// </summary>
        public string GetTiffPath(int pageNum) {
            if (!IsInitialized) { return string.Empty; }
            return tifFilePath[pageNum - 1];
        }

        /// <summary>
        /// Gathers the quoted text of every charset line whose scaled origin lies inside the
        /// inclusive rectangle. The pieces are joined with single spaces, and Count reports how
        /// many lines were taken. Example: with a divisor of 3, a line starting "905,600," maps to
        /// (301,200) and is taken when the rectangle is 300..310 by 190..210.
        /// </summary>
        public string searchTextFile(int PageNum, int xMin, int yMin, int xMax, int yMax, ref int Count)
        {
            try
            {
                StreamReader sr = new StreamReader(txtFilePath[PageNum - 1]);

                String line;
                string[] StringCoords;
                int x;
                int y;
                string[] Trig;

                string Ret;
                StringBuilder SB = new StringBuilder("");
                int lastX = -1;
                int lastY = -1;
                // Reset before reading, so after an exception Count holds the number of lines
                // taken before the failure, while the result is empty.
                Count = 0;

                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("charset:") == true)
                    {
                        StringCoords = line.Split(',');
                        // Integer division truncates, so raw values 903, 904 and 905 with a
                        // divisor of 3 all map to 301 and count as the same point.
                        x = Convert.ToInt32(StringCoords[0]) / HorizentaScale;
                        y = Convert.ToInt32(StringCoords[1]) / VerticalScale;
                        if (xMin <= x && x <= xMax && yMin <= y && y <= yMax)
                        {
                            // Compares only with the last line taken. Repeated lines at one point
                            // are skipped, but a point that returns after a different one is taken
                            // again.
                            if (lastX != x || lastY != y)
                            {
                                // The text is the part between the first two double quotes. A
                                // matching line with no quote throws, and the whole call returns
                                // empty.
                                Trig = line.Split('"');
                                Count++;
                                SB.Append(" " + Trig[1]);
                                lastX = x;
                                lastY = y;
                            }
                        }
                    }
                }

                Ret = SB.ToString();
                // Every append adds a leading space, so the built string is empty only when no
                // line was taken.
                if (Ret.Equals(""))
                {
                    return string.Empty;
                }

                return Ret.Trim();
            }
            catch (Exception e)
            {
                // Any exception, such as a missing file, a non-numeric coordinate or a line
                // without a comma, is only written to the console.
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// Divisors that turn raw coordinates into the search scale. The constructor sets each to
        /// resolution / 100 with a floor of 1, so 300 gives 3 and 72 gives 0, which is raised to 1.
        /// </summary>
        private int HorizentaScale = 1;
        private int VerticalScale = 1;
        /// <summary>
        /// These defaults survive only when the constructor returns before reaching the PaperWidth
        /// and PaperLength keys.
        /// </summary>
        public int PaperWidth = 800;
        public int PaperLength = 1132;

        /// <summary>
        /// Reads the INI file in a fixed order: TXT count, resolutions, paper size, print-data
        /// flag, then per-page paths, then the multipage TIFF. Every early return leaves
        /// IsInitialized false, with the fields filled only up to that point. Numeric keys go
        /// through Convert.ToInt32 without a catch, so a missing or non-numeric resolution or paper
        /// value throws out of the constructor.
        /// </summary>
        public TextFileHandle(string IniFilePath ,Boolean BuildPath)
        {

            Boolean EMF_Mode = false;
            IniFile iniFile = new IniFile(IniFilePath);
            var path = System.IO.Path.GetDirectoryName(IniFilePath);


            string sNmOfPGs = iniFile.IniReadValue("TXT", "Count");
            // Set from Document/Name before the page count is checked, so this path is assigned
            // even when construction stops early.
            multiPageTiffPath = Path.Combine(path , iniFile.IniReadValue("Document", "Name"));
            

            // The default text means the TXT/Count key could not be read. The file's existence
            // then decides which message is shown, and a message box appears only when
            // WinDLL.ShowDbgMsgBx is true.
            if (sNmOfPGs == "ErrorNoValueFound")
            {
                if (!System.IO.File.Exists(IniFilePath))
                {
                    if (WinDLL.ShowDbgMsgBx == true) 
                        MessageBox.Show(string.Format("file {0} Not Found", IniFilePath), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    if (WinDLL.ShowDbgMsgBx == true) 
                        MessageBox.Show(string.Format("Wrong Ini File Format (Key: \"Count\", Section: \"TXT\"), File Path = {0}", IniFilePath), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }

                IsInitialized =false;
                return;
            }

            int NmOfPGs = Convert.ToInt32(sNmOfPGs);


            nmOfPgs = NmOfPGs;
            // The static maximum is overwritten here for every instance, along with this
            // instance's own count.
            maxPgNum = NmOfPGs;
          
            


            sNmOfPGs = iniFile.IniReadValue("Document", "HorizontalResolution");
            // Example: HorizontalResolution 600 gives a divisor of 6, so a raw x of 1200 is
            // compared as 200.
            HorizentaScale = Convert.ToInt32(sNmOfPGs) / 100;
            if (HorizentaScale < 1) HorizentaScale = 1;

            sNmOfPGs = iniFile.IniReadValue("Document", "VerticalResolution");
            VerticalScale = Convert.ToInt32(sNmOfPGs)/100;
            if (VerticalScale < 1) VerticalScale = 1;

            PaperWidth = Convert.ToInt32(iniFile.IniReadValue("Document", "PaperWidth"));
            PaperLength = Convert.ToInt32(iniFile.IniReadValue("Document", "PaperLength"));
            
          

            // True only when the value is exactly "1". A missing key yields the default text and
            // leaves it false.
            IsNewIniVer = (iniFile.IniReadValue("Document", "IsPrintDataValid") == "1");


            iniFilePath = IniFilePath;
            txtFilePath = new string[NmOfPGs];
            tifFilePath = new string[NmOfPGs];

            sNmOfPGs = iniFile.IniReadValue("EMF", "Count");
            // EMF mode is chosen only when EMF/Count is literally "0". A missing key gives the
            // default text, which does not switch it on.
            if (sNmOfPGs == "0")
            {
                EMF_Mode = true;
            }

            // INI keys are zero-based (FILE0, FILE1, ...) while page numbers elsewhere are
            // 1-based, so key FILE0 is page 1.
            for (int i = 0; i < NmOfPGs; i++)
            {
                string key = "FILE" + i.ToString();
                txtFilePath[i] = iniFile.IniReadValue("TXT", key);
                tifFilePath[i] = iniFile.IniReadValue("TIFF", key);

                // Only the text path is joined to the INI directory. The TIFF path below is
                // checked exactly as read.
                if (BuildPath == true)
                {
                    txtFilePath[i] = Path.Combine(path, txtFilePath[i]);
                }

                // In EMF mode an external converter runs once per page, passed the quoted text
                // path and INI path, in a hidden window. WaitForExit makes each run finish before
                // the existence check below. When the converter is not present, the step is only
                // logged and the check still runs.
                if (EMF_Mode == true)
                {
                    Process callProcess = new Process();
                    callProcess.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convertTxtFrmt.exe");
                    if (File.Exists(callProcess.StartInfo.FileName))
                    {
                        callProcess.StartInfo.Arguments = "\"" + txtFilePath[i] + "\" \"" + IniFilePath + "\"";
                        callProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        WinDLL.PutMessage(MsgTypes.Debug, WinDLL.frmtDebugMessage(string.Format("Convert txt: run {0} params:{1}", callProcess.StartInfo.FileName, callProcess.StartInfo.Arguments)));
                        callProcess.Start();
                        callProcess.WaitForExit();
                    }
                    else
                    {
                        WinDLL.PutMessage(MsgTypes.Debug, WinDLL.frmtDebugMessage(string.Format("Convert txt: Failed to run at path : {0} ", callProcess.StartInfo.FileName)));
                    }
                }

                

                // The first page whose text or TIFF file is missing stops construction. Later
                // entries in both arrays stay null.
                if (!System.IO.File.Exists(txtFilePath[i]))
                {
                    IsInitialized = false;
                    if (WinDLL.ShowDbgMsgBx == true)
                        MessageBox.Show(string.Format("file {0} Not Found", txtFilePath[i]), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return;
                }
                if (!System.IO.File.Exists(tifFilePath[i]))
                {
                    IsInitialized = false;
                    if (WinDLL.ShowDbgMsgBx == true)
                        MessageBox.Show(string.Format("file {0} Not Found", tifFilePath[i]), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            // The multipage TIFF is checked only with BuildPath. ChangeExtension with null drops
            // the extension and ".TIF" is appended, so "doc.emf" becomes "doc.TIF".
            if (BuildPath == true)
            {

                var tmpStr = Path.ChangeExtension(multiPageTiffPath, null);
                tmpStr += ".TIF";
                multiPageTiffPath = tmpStr;
                multiPageTiffPath = Path.Combine(path, multiPageTiffPath);

                if (!System.IO.File.Exists(multiPageTiffPath))
                {
                    IsInitialized = false;
                    if (WinDLL.ShowDbgMsgBx == true)
                        MessageBox.Show(string.Format("file {0} Not Found", multiPageTiffPath), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return;
                }
            }


            // Reached only after every page's text and TIFF file, and the multipage TIFF when
            // BuildPath is set, were found.
            IsInitialized = true;
            
        }


        /// <summary>
        /// Same collection as the overload with Count, but on a read or parse exception it returns
        /// null rather than empty. It still returns empty when no line falls inside the rectangle.
        /// </summary>
        public  string searchTextFile(int PageNum, int xMin, int yMin, int xMax, int yMax)
        {
            try
            {
                StreamReader sr;

                sr = new StreamReader(txtFilePath[PageNum - 1]);


                String line;

                string[] StringCoords;
                int x;
                int y;
                string[] Trig;

                string Ret;
                StringBuilder SB = new StringBuilder("");
                int lastX = -1;
                int lastY = -1;

                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("charset:") == true)
                    {
                        StringCoords = line.Split(',');
                        x = Convert.ToInt32(StringCoords[0]) / HorizentaScale;
                        y = Convert.ToInt32(StringCoords[1]) / VerticalScale;
                        if (xMin <= x && x <= xMax && yMin <= y && y <= yMax)
                        {
                            if (lastX != x || lastY != y)
                            {
                                Trig = line.Split('"');
                                Ret = Trig[1];
                                SB.Append(" " + Trig[1]);
                                lastX = x;
                                lastY = y;
                            }
                        }
                    }
                }

                Ret = SB.ToString();
                if (Ret.Equals(""))
                {
                    return string.Empty;
                }

                Ret = Ret.Trim();
                return Ret;
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Returns the scaled point of the first charset line, in file order, that lies inside the
        /// inclusive rectangle. xOut and yOut are left unchanged when it returns false.
        /// </summary>
        public  bool searchTextCoards(int PageNum,int xMin,int yMin, int xMax, int yMax,ref int xOut,ref int yOut)
        {
            string line;
            string[] stringCoords;
            int x, y;
            StreamReader sr;
            try
            {
                sr = new StreamReader(txtFilePath[PageNum - 1]);




                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("charset:") == true)
                    {
                        stringCoords = line.Split(',');
                        x = Convert.ToInt32(stringCoords[0]) / HorizentaScale;
                        y = Convert.ToInt32(stringCoords[1]) / VerticalScale;

                        if (xMin <= x && x <= xMax && yMin <= y && y <= yMax)
                        {
                            xOut = x;
                            yOut = y;
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
                // A missing file or a malformed line gives false, the same as finding nothing.
                return false;
            }

            return false;
        }


        /// <summary>
        /// Splits TrigWord on spaces and compares the words with runs of consecutive words in the
        /// quoted text of each ansi or hebrew charset line. It returns true at the first run that
        /// matches every word. Example: for "Total Due" and line text "Amount Total Due", start 0
        /// fails on "Amount", and start 1 matches both words. xOut and yOut then hold that line's
        /// scaled origin.
        /// </summary>
        public bool searchTextCoards(int PageNum, string TrigWord, ref int xOut, ref int yOut)
        {
            string line;
            string[] trigWordSplit;
            StreamReader sr;
            try
            {
                trigWordSplit = TrigWord.Split(' '); //Create the TrigWord splits.
                //This is to keep tract in the long line. it trig words over bursting
                int trigWordIdx = 0;
                int txtLineCharIdx = 0;
                // Lines whose charset marker has neither of these exact prefixes are skipped by
                // the continue below.
                String charset_EngLen = "charset: ansi: ";
                String charset_Heb = "charset: hebrew: ";

                // Trigger words already matched when a partial match ran into the end of the
                // previous line.
                List<string> nextLineLeftOverTrigWords = new List<string>(trigWordSplit.Length);

                sr = new StreamReader(txtFilePath[PageNum - 1]);


                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Contains("charset:") == true)
                    {
                        int startingIdx1 = line.IndexOf(charset_EngLen);
                        if (startingIdx1 == -1)
                        {
                            startingIdx1 = line.IndexOf(charset_Heb);
                            if (startingIdx1 == -1)
                                continue;
                        }

                        // Cutting at the prefix makes the quote split below pick the text after
                        // the prefix, not an earlier quoted field.
                        string subLine = line.Substring(startingIdx1);

                        string[] charsetWords = subLine.Split('\"'); //index 1 holds the txt-line;

                        // Splitting on single spaces keeps empty entries where the text has double
                        // spaces. A trigger word must then match those empty entries too.
                        string[] txtLineChars = charsetWords[1].Split(' ');

                        // The coordinates come from the start of the whole line, so every word in
                        // a line reports the same point.
                        string[] charsetValues = line.Split(',');// index 0 holds xOut value; index 1 holds yOut Value

                        // Each line is scanned from its first word, while trigWordIdx may still
                        // hold a value carried from the leftover handling.
                        txtLineCharIdx = 0;
                        while (txtLineCharIdx < txtLineChars.Length )
                        {
                            bool foundMissMatch = false;
                            int txtLineScanIdx = txtLineCharIdx;

                            while (trigWordIdx < trigWordSplit.Length && txtLineScanIdx < txtLineChars.Length )
                            {
                                // if Left-provided-character is not equal to right-Charcter just exit ("break" the for loop);
                                if (trigWordSplit[trigWordIdx] != txtLineChars[txtLineScanIdx])
                                {
                                    foundMissMatch = true;
                                    break;
                                }

                                // Coordinates are captured when the first trigger word matches. A
                                // later mismatch does not clear them, but a new first-word match
                                // overwrites them.
                                if (trigWordIdx ==0)
                                {
                                    xOut = Convert.ToInt32(charsetValues[0]) / HorizentaScale;
                                    yOut = Convert.ToInt32(charsetValues[1]) / VerticalScale;
                                }

                                trigWordIdx++;
                                txtLineScanIdx++;
                            }

                            
                            // On a mismatch, the next attempt starts one word later in this line
                            // with trigger word 0. When leftovers exist, the first leftover is
                            // dropped. Then leading leftovers are removed until the remaining ones
                            // equal this line's first words, or none remain.
                            if (foundMissMatch == true)// we'll go back one word in the Txt Line
                            {
                                txtLineCharIdx++;
                                trigWordIdx= 0;
                                if (nextLineLeftOverTrigWords.Count != 0)//means we tried in the next line and failed
                                {
                                    nextLineLeftOverTrigWords.RemoveAt(0);
                                    // If the last word i removed "sumprized" us,
                                    // we need to go back all the way from the start of the trigWord List!
                                    while (trigWordIdx < nextLineLeftOverTrigWords.Count)
                                    {
                                        // Example: leftovers [A, B] and a line beginning "B C".
                                        // Removing A at 446 leaves [B], which equals the line's
                                        // first word. trigWordIdx ends at 1, and scanning restarts
                                        // from word 0.
                                        if (txtLineChars[trigWordIdx] != nextLineLeftOverTrigWords[trigWordIdx])
                                        { //remove first entry
                                            nextLineLeftOverTrigWords.RemoveAt(0);
                                            trigWordIdx = 0;
                                        }
                                        else trigWordIdx++;
                                    }

                                    //refresh the txtLine index only if
                                    // the search line entries are the last ones.
                                    if (trigWordIdx != 0) txtLineCharIdx = 0;
                                }

                            }
                            else if (trigWordIdx == trigWordSplit.Length)
                                return true;
                            else if (txtLineScanIdx == txtLineChars.Length)
                            {
                                //we ran out of text in line. 
                                nextLineLeftOverTrigWords.Clear();
                                // The matched words are saved and trigWordIdx goes back to 0
                                // before the next charset line is read.
                                for (int i = 0; i < trigWordIdx; i++)
                                    nextLineLeftOverTrigWords.Add(trigWordSplit[i]);
                                trigWordIdx = 0;


                                txtLineCharIdx = 0;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);
                return false;
            }

            return false;
        }


        /// <summary>
        /// For every page from 1 to the instance's page count, records the page number and scaled
        /// line origin of each ansi or hebrew charset line whose first word contains TrigWord. The
        /// test is a substring check on that one word, so "Tot" matches a line beginning "Total".
        /// Results are appended to the caller's lists, which are never cleared here.
        /// </summary>
        public void cashTrigCoords(string TrigWord, ref List<int> pgNumL, ref List<int> xOutL, ref List<int> yOutL)
        {

            int xOut = 0;
            int yOut = 0;

            String charset_EngLen = "charset: ansi: ";
            String charset_Heb = "charset: hebrew: ";

            for (int pgIndxes = 1; pgIndxes <= nmOfPgs; pgIndxes++)
            {

                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(txtFilePath[pgIndxes - 1]);

                    String line;

                    

                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.Contains("charset:") == true)
                        {
                            int startingIdx1 = line.IndexOf(charset_EngLen);
                            if (startingIdx1 == -1)
                            {
                                startingIdx1 = line.IndexOf(charset_Heb);
                                if (startingIdx1 == -1)
                                    continue;
                            }

                            string subLine = line.Substring(startingIdx1);

                            string[] charsetWords = subLine.Split('\"'); //index 1 holds the txt-line;

                            string[] txtLineChars = charsetWords[1].Split(' ');

                            string[] charsetValues = line.Split(',');// index 0 holds xOut value; index 1 holds yOut Value

                            // Only the first space-separated word of the quoted text is tested.
                            // Later words on the same line never produce an entry.
                            if (txtLineChars[0].Contains(TrigWord))
                            {
                                xOut = Convert.ToInt32(charsetValues[0]) / HorizentaScale;
                                yOut = Convert.ToInt32(charsetValues[1]) / VerticalScale;
                                xOutL.Add(xOut);
                                yOutL.Add(yOut);
                                pgNumL.Add(pgIndxes);
                            }
                        }
                    }

                    // Reached only when the page was read without an exception. A failing page is
                    // logged, and the loop moves on to the next page.
                    sr.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("The file could not be read:");
                    Console.WriteLine(e.Message);
                }
            }


        }
        
        /// <summary>
        /// Runs the same word-sequence matcher as searchTextCoards over every page, but records
        /// each complete match instead of returning at the first. Matcher state and leftovers are
        /// reset at each page, so no match spans two pages.
        /// </summary>
        public void cashTrigCoordsORG(string TrigWord, ref List<int> pgNumL, ref List<int> xOutL, ref List<int> yOutL)
        {

            int xOut = 0;
            int yOut = 0;


            string[] trigWordSplit;

            trigWordSplit = TrigWord.Split(' '); //Create the TrigWord splits.
            //This is to keep tract in the long line. it trig words over bursting
            int trigWordIdx = 0;
            int txtLineCharIdx = 0;
            String charset_EngLen = "charset: ansi: ";
            String charset_Heb = "charset: hebrew: ";

            List<string> nextLineLeftOverTrigWords = new List<string>(trigWordSplit.Length);

            for (int pgIndxes = 1; pgIndxes <= nmOfPgs; pgIndxes++)
            {
                trigWordIdx = 0;
                txtLineCharIdx = 0;
                nextLineLeftOverTrigWords.Clear();

                StreamReader sr=null;
                try
                {
                    sr = new StreamReader(txtFilePath[pgIndxes - 1]);

                    String line;



                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.Contains("charset:") == true)
                        {
                            int startingIdx1 = line.IndexOf(charset_EngLen);
                            if (startingIdx1 == -1)
                            {
                                startingIdx1 = line.IndexOf(charset_Heb);
                                if (startingIdx1 == -1)
                                    continue;
                            }

                            string subLine = line.Substring(startingIdx1);

                            string[] charsetWords = subLine.Split('\"'); //index 1 holds the txt-line;

                            string[] txtLineChars = charsetWords[1].Split(' ');

                            string[] charsetValues = line.Split(',');// index 0 holds xOut value; index 1 holds yOut Value

                            txtLineCharIdx = 0;
                            while (txtLineCharIdx < txtLineChars.Length)
                            {
                                bool foundMissMatch = false;
                                int txtLineScanIdx = txtLineCharIdx;

                                while (trigWordIdx < trigWordSplit.Length && txtLineScanIdx < txtLineChars.Length)
                                {
                                    // if Left-provided-character is not equal to right-Charcter just exit ("break" the for loop);
                                    if (trigWordSplit[trigWordIdx] != txtLineChars[txtLineScanIdx])
                                    {
                                        foundMissMatch = true;
                                        break;
                                    }

                                    if (trigWordIdx == 0)
                                    {
                                        xOut = Convert.ToInt32(charsetValues[0]) / HorizentaScale;
                                        yOut = Convert.ToInt32(charsetValues[1]) / VerticalScale;
                                    }

                                    trigWordIdx++;
                                    txtLineScanIdx++;
                                }


                                if (foundMissMatch == true)// we'll go back one word in the Txt Line
                                {
                                    txtLineCharIdx++;
                                    trigWordIdx = 0;
                                    if (nextLineLeftOverTrigWords.Count != 0)//means we tried in the next line and failed
                                    {
                                        nextLineLeftOverTrigWords.RemoveAt(0);
                                        // If the last word i removed "sumprized" us,
                                        // we need to go back all the way from the start of the trigWord List!
                                        while (trigWordIdx < nextLineLeftOverTrigWords.Count)
                                        {
                                            if (txtLineChars[trigWordIdx] != nextLineLeftOverTrigWords[trigWordIdx])
                                            { //remove first entry
                                                nextLineLeftOverTrigWords.RemoveAt(0);
                                                trigWordIdx = 0;
                                            }
                                            else trigWordIdx++;
                                        }

                                        //refresh the txtLine index only if
                                        // the search line entries are the last ones.
                                        if (trigWordIdx != 0) txtLineCharIdx = 0;
                                    }

                                }
                                else if (trigWordIdx == trigWordSplit.Length)
                                {
                                    // The coordinates are the ones captured when this match's
                                    // first word matched.
                                    xOutL.Add(xOut);
                                    yOutL.Add(yOut);
                                    pgNumL.Add(pgIndxes);

                                    // Scanning resumes one word after the match start, so
                                    // overlapping runs, such as "A A" inside "A A A", are each
                                    // recorded.
                                    txtLineCharIdx ++;
                                    trigWordIdx = 0;
                                }
                                else if (txtLineScanIdx == txtLineChars.Length)
                                {
                                    //we ran out of text in line. 
                                    nextLineLeftOverTrigWords.Clear();
                                    for (int i = 0; i < trigWordIdx; i++)
                                        nextLineLeftOverTrigWords.Add(trigWordSplit[i]);
                                    trigWordIdx = 0;


                                    txtLineCharIdx = 0;
                                    break;
                                }
                            }
                        }
                    }

                    sr.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine("The file could not be read:");
                    Console.WriteLine(e.Message);
                }
            }
        }


        /// <summary>
        /// Uses the static maximum, so it picks the last page of the most recently constructed
        /// instance from this instance's array.
        /// </summary>
        internal string GetTiffPathLastPage()
        {
            if (!IsInitialized) { return string.Empty; }
            return tifFilePath[maxPgNum-1];
        }

        /// <summary>
        /// Static, so every instance reads the result of the most recent constructor. GetTiffPath
        /// and GetTiffPathLastPage return empty while it is false.
        /// </summary>
        static public bool IsInitialized;
        /// <summary>
        /// Set from Document/IsPrintDataValid in the constructor.
        /// </summary>
        public bool IsNewIniVer;

        /// <summary>
        /// Returns false at the first page whose text file contains neither "charset: ansi: " nor
        /// "charset: hebrew: ". An exception while reading is logged and ends the loop, after which
        /// the method returns true.
        /// </summary>
        public bool IsTextFilesValid(ref int txtFileNum)
        {
            try
            {
                // Loops up to the static maximum, not this instance's own page count.
                for (int i = 0; i < maxPgNum; i++)
                {
                    StreamReader sr;

                    sr = new StreamReader(txtFilePath[i]);
                    var txt = sr.ReadToEnd();
                    var eng = "charset: ansi: ";
                    var heb = "charset: hebrew: ";

                    if (!(txt.Contains(eng) || txt.Contains(heb)))
                    { return false; }
                }
            }
            catch (Exception e)
            {

                Console.WriteLine("The file could not be read:");
                Console.WriteLine(e.Message);

            }

            return true;
        }
    }
}
