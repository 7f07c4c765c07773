/*
 * Keeps a registry of entries and a small word-position record used by the text search. Each
 * InPadObjectPropr holds a general name, a name, a description, two script paths and a usage
 * count. InPadObjectsSigner stores the entries under numbers that start at 1 and keeps a second
 * dictionary from each GeneralName to its number, so every add and remove must change both
 * dictionaries together. Uniqueness rests on InPadObjectPropr.Equals, which compares only
 * GeneralName. cashTextCoards is an immutable word-plus-position record that
 * TextFileHandle.cashTrigCoordsChar builds and reads.
 */
namespace RunTimeDataManage
{
    using System;

    using System.Collections.Generic;

    // Signers data system data handler

    public class InPadObjectPropr : IEquatable<InPadObjectPropr>
    {
        private Int32 count;   // how many sign grp assigned for this signer
        private String description = String.Empty;
        private String name = String.Empty;
        private String generalName = String.Empty;
        private String beforeScriptPath = String.Empty;
        private String afterScriptPath = String.Empty;

        /// <summary>
        /// Changed through this setter and by InPadObjectsSigner.incGrpCntr and UpdteGrpCntrs,
        /// which add or subtract one; FlushSignersData brings it back to 0 by re-adding the
        /// entries.
        /// </summary>
        public Int32 Count
        {
            get { return count; }
            set { this.count = value; }
        }
        public String Description
        {
            get { return description; }
            set { this.description = value; }
        }
        public String GeneralName
        {
            get { return generalName; }
            set { this.generalName = value; }
        }
        public String Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public String BeforeScriptPath
        {
            get { return beforeScriptPath; }
            set { this.beforeScriptPath = value; }
        }

        public String AfterScriptPath
        {
            get { return afterScriptPath; }
            set { this.afterScriptPath = value; }
        }

        /// <summary>
        /// Count starts at 0 and every field except GeneralName is empty; RemoveSigner builds such
        /// an object only as an equality probe, since Equals reads GeneralName alone.
        /// </summary>
        public InPadObjectPropr(String inGeneralName)
        {
            this.generalName = inGeneralName;
            this.description = String.Empty;
            this.name = String.Empty;
            this.beforeScriptPath = String.Empty;
            this.afterScriptPath = String.Empty;
        }

        /// <summary>
        /// Copies every field, Count included; InPadObjectsSigner's copy constructor and
        /// GetSignerProper use it.
        /// </summary>
        public InPadObjectPropr(InPadObjectPropr inPadObjProp)
        {
            this.count = inPadObjProp.count;
            this.generalName = inPadObjProp.generalName;
            this.description = inPadObjProp.description;
            this.name = inPadObjProp.name;
            this.beforeScriptPath = inPadObjProp.beforeScriptPath;
            this.afterScriptPath = inPadObjProp.afterScriptPath;
        }

        /// <summary>
        /// Count is left at 0; both public AddSigner overloads create entries this way.
        /// </summary>
        public InPadObjectPropr(String inGeneralName, String inName, String inDescription, String inScriptBfr, String inScriptAftr)
        {
            this.generalName = inGeneralName;
            this.name = inName;
            this.description = inDescription;
            this.beforeScriptPath = inScriptBfr;
            this.afterScriptPath = inScriptAftr;
        }
        /// <summary>
        /// String.Equals is ordinal and case-sensitive, so "Anna" and "anna" are different entries.
        /// Because the class implements IEquatable, Dictionary.ContainsValue uses this method,
        /// which makes GeneralName the uniqueness key. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public Boolean Equals(InPadObjectPropr OtherSignObjProp)
        {
            if (String.Equals(this.GeneralName, OtherSignObjProp.GeneralName))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Numbers come from MaxValAdded and are not reused after a removal, so the keys have gaps
    /// until FlushSignersData renumbers them.
    /// </summary>
    public class InPadObjectsSigner
    {
        /// <summary>
        /// Key is the number given at insertion: 1, 2, 3 and so on, in the order entries are added.
        /// </summary>
        private Dictionary<Int32, InPadObjectPropr> SgnrSrtdDic = new Dictionary<Int32, InPadObjectPropr>();
        /// <summary>
        /// Must hold exactly the GeneralNames stored in SgnrSrtdDic.
        /// </summary>
        private Dictionary<String, Int32> SgnrDicMap = new Dictionary<string, int>(10);  // key =sign mame, value = location in SgnrSrtdDic
        /// <summary>
        /// Next number to hand out; it is reset to 1 whenever the store is emptied.
        /// </summary>
        private UInt16 MaxValAdded = 1; 

        public InPadObjectsSigner()
        {
        }

        /// <summary>
        /// Copies each entry under its original number and rebuilds the name map from the copies.
        /// The counter is copied too, so later additions to the copy continue the same numbering.
        /// </summary>
        public InPadObjectsSigner(InPadObjectsSigner inPadObjSigner)
        {
            SgnrSrtdDic = new Dictionary<int, InPadObjectPropr>();
            SgnrDicMap = new Dictionary<string, int>();
            foreach (var signrLst in inPadObjSigner.SgnrSrtdDic)
            {
                this.SgnrSrtdDic.Add(signrLst.Key, new InPadObjectPropr(signrLst.Value));
                this.SgnrDicMap.Add(signrLst.Value.GeneralName, signrLst.Key);
            }
            MaxValAdded = inPadObjSigner.MaxValAdded;
        }

        /// <summary>
        /// A linear ContainsValue scan finds any entry with the same GeneralName; in that case the
        /// method returns -1 and changes nothing. Otherwise the entry is stored under the next
        /// number and 0 is returned. Example: adding "A" and then "B" to a new instance gives them
        /// 1 and 2; adding "A" again returns -1 and the counter stays at 3.
        /// </summary>
        public Int32 AddSigner(String GrpName, String SignerName, String Descrp, String BfrScrpt, String AftrScrpt)
        {

            var sgnrPropr = new InPadObjectPropr(GrpName, SignerName, Descrp, BfrScrpt, AftrScrpt);
            if (SgnrSrtdDic.ContainsValue(sgnrPropr))
            {
                return -1;
            }
            SgnrSrtdDic.Add(MaxValAdded, sgnrPropr);
            SgnrDicMap.Add(sgnrPropr.GeneralName, MaxValAdded);
            MaxValAdded++;
            return 0;
        }

        // for grp assigning
        public Int32 AddSigner(String signerName)
        {

            // The name serves as both GeneralName and Name, and the text "None" fills the
            // description and both script paths.
            var sgnrPropr = new InPadObjectPropr(signerName, signerName, "None", "None", "None");
            if (SgnrSrtdDic.ContainsValue(sgnrPropr))
            {
                return -1;
            }
            SgnrSrtdDic.Add(MaxValAdded, sgnrPropr);
            SgnrDicMap.Add(sgnrPropr.GeneralName, MaxValAdded);
            MaxValAdded++;
            return 0;
        }

        /// <summary>
        /// The result for each name is ignored, so duplicates are skipped silently and the method
        /// returns 0 regardless.
        /// </summary>
        private Int32 AddSigner(List<String> refList)
        {

            foreach (var signerName in refList)
            {
                this.AddSigner(signerName);
            }
            return 0;

        }

        /// <summary>
        /// Matches on GeneralName only. An unknown name changes nothing, and 0 is returned either
        /// way. After a removal, GetSignerNameByNum on the freed number throws
        /// KeyNotFoundException.
        /// </summary>
        public Int32 RemoveSigner(String signerName)
        {
            var ALLsignObj = new InPadObjectPropr(signerName);
            if (SgnrSrtdDic.ContainsValue(ALLsignObj))
            {
                // The number has to be read from SgnrDicMap before the name is removed from it.
                SgnrSrtdDic.Remove(SgnrDicMap[signerName]);
                SgnrDicMap.Remove(ALLsignObj.GeneralName);
            }

            return 0;
        }
        /// <summary>
        /// Removes each listed name through RemoveSigner and returns 0.
        /// </summary>
        private Int32 RemoveSigner(List<String> refList)
        {

            foreach (var signerName in refList)
            {
                this.RemoveSigner(signerName);
            }
            return 0;

        }

        /// <summary>
        /// Replaces the caller's list contents with every GeneralName, then sorts them with the
        /// default culture-sensitive comparison, so the order does not follow the stored numbers.
        /// </summary>
        internal void GetSignersList(List<String> OutList)
        {
            var SortrVals = SgnrSrtdDic.Values;
            OutList.Clear();
            foreach (var itm in SortrVals)
            {
                OutList.Add(itm.GeneralName);
            }

            OutList.Sort();

        }

        /// <summary>
        /// Rebuilds the store so the numbers become 1..n in sorted name order. Only GeneralName
        /// survives, because each entry is re-added through AddSigner(String): Name becomes the
        /// general name, the other strings become "None" and Count goes back to 0. Example: entries
        /// 2 "Dan" and 5 "Amy" come back as 1 "Amy" and 2 "Dan".
        /// </summary>
        public void FlushSignersData()
        {
            var RssSignersL = new List<String>();

            // The names must be captured before the dictionaries are cleared.
            this.GetSignersList(RssSignersL);

            this.SgnrSrtdDic.Clear();    // flush existing data
            SgnrDicMap.Clear();
            MaxValAdded = 1;

            foreach (var gN in RssSignersL)
            {
                this.AddSigner(gN);

            }
        }

        /// <summary>
        /// Empties both dictionaries and restarts numbering at 1 without re-adding anything.
        /// </summary>
        public void ClearSignersNamesData()
        {
            this.SgnrSrtdDic.Clear();    // flush existing data
            SgnrDicMap.Clear();
            MaxValAdded = 1;
        }

        /// <summary>
        /// signerNum is a stored number, starting at 1; a number that is not stored throws
        /// KeyNotFoundException.
        /// </summary>
        public string GetSignerNameByNum(Int32 signerNum)
        {
            return SgnrSrtdDic[signerNum].GeneralName;
        }

        /// <summary>
        /// Fills the four ref arguments from a copy of the entry. When the general name is unknown,
        /// they keep the values the caller passed in.
        /// </summary>
        internal void GetSignerProper(String signerGenralName, ref String SgnrName, ref String SnrDescr, ref String SnrBfrScrpt, ref String SnrAftrScrpt)
        {
            if (SgnrDicMap.ContainsKey(signerGenralName))
            {
                var sgnrTmp = new InPadObjectPropr(SgnrSrtdDic[SgnrDicMap[signerGenralName]]);
                SgnrName = sgnrTmp.Name;
                SnrDescr = sgnrTmp.Description;
                SnrBfrScrpt = sgnrTmp.BeforeScriptPath;
                SnrAftrScrpt = sgnrTmp.AfterScriptPath;
            }
        }
        /// <summary>
        /// Overwrites the four descriptive fields in place. GeneralName and Count stay as they
        /// were, so the name index remains valid; unknown names are ignored.
        /// </summary>
        internal void UpdateSignerProper(String signerGenralName, String SgnrName, String SnrDescr, String SnrBfrScrpt, String SnrAftrScrpt)
        {
            if (SgnrDicMap.ContainsKey(signerGenralName))
            {
                SgnrSrtdDic[SgnrDicMap[signerGenralName]].Name = SgnrName;
                SgnrSrtdDic[SgnrDicMap[signerGenralName]].Description = SnrDescr;
                SgnrSrtdDic[SgnrDicMap[signerGenralName]].BeforeScriptPath = SnrBfrScrpt;
                SgnrSrtdDic[SgnrDicMap[signerGenralName]].AfterScriptPath = SnrAftrScrpt;
            }
        }

        /// <summary>
        /// Names that are not registered are skipped in both passes, and a name that appears in
        /// both lists ends with its Count unchanged.
        /// </summary>
        private void UpdteGrpCntrs(List<String> grpAddList, List<String> grpDelList)
        {
            // first increment and than decrement, in case i change the group name
            foreach (var inSgnrsNme in grpAddList)
            {
                if (SgnrDicMap.ContainsKey(inSgnrsNme))
                {
                    SgnrSrtdDic[SgnrDicMap[inSgnrsNme]].Count += 1;
                }
            }
            foreach (var inSgnrsNme in grpDelList)
            {
                if (SgnrDicMap.ContainsKey(inSgnrsNme))
                {
                    SgnrSrtdDic[SgnrDicMap[inSgnrsNme]].Count -= 1;
                }
            }
        }

        /// <summary>
        /// An unknown name changes nothing.
        /// </summary>
        public void incGrpCntr(String grpNameAdd)
        {
            if (SgnrDicMap.ContainsKey(grpNameAdd))
            {
                SgnrSrtdDic[SgnrDicMap[grpNameAdd]].Count += 1;
            }
        }
    }

    // cashed text coardinants
    class cashTextCoards
    {
        private String textWord;
        private Int32 coordX;
        private Int32 coordY;

        public Int32 CoordY
        {
            get 
            { 
                return coordY; 
            }
        }
        public Int32 CoordX
        {
            get 
            { 
                return coordX; 
            }
        }
        public String TextWord
        {
            get 
            { 
                return textWord; 
            }
        }
        /// <summary>
        /// Stores one word together with the already scaled position of the text line it came from.
        /// </summary>
        public cashTextCoards(String TextWord, Int32 CoordX, Int32 CoordY)
        {
            this.textWord = TextWord;
            this.coordX = CoordX;
            this.coordY = CoordY;
        }
    }
}
