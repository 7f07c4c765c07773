namespace RunTimeDataManage
{
    using System.Runtime.InteropServices;

    using System.Text;


    using System.IO;
    /// <summary>
    /// Create a New INI file to store or load data
    /// </summary>
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(
                    string section,
                    string key, 
                    string val,
                    string filePath);
        
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
                    string section, 
                    string key, 
                    string def, 
                    StringBuilder retVal,
                    int size, 
                    string filePath);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        /// <PARAM name="INIPath"></PARAM>
        public IniFile(string INIPath)
        {
            // Stored unchecked. Without a directory part, the Windows profile functions look for
            // the file in the Windows directory.
            path = INIPath;
        }

        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// Section name
        /// <PARAM name="Key"></PARAM>
        /// Key Name
        /// <PARAM name="Value"></PARAM>
        /// Value Name
        public void IniWriteValue(string Section, string Key, string Value)
        {
            // A null Value deletes Key and a null Key deletes the whole Section.
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Read Data Value From the Ini File
        /// </summary>
        /// <PARAM name="Section"></PARAM>
        /// <PARAM name="Key"></PARAM>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            // Capacity matches the size passed below; longer values come back cut to 254
            // characters.
            StringBuilder temp = new StringBuilder(255);
            // A missing key or section yields the text ErrorNoValueFound, not an empty string.
            int i = GetPrivateProfileString(Section, Key, "ErrorNoValueFound", temp, 255, this.path);
            return temp.ToString();
        }
    }
}
