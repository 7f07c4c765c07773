/*
 * Holds program-wide static values that any code in the program can read or overwrite.
 */
namespace RunTimeDataManage
{
    using System.Windows.Forms;
    public static class Common
    {
        public static string sVpadSerNum;
        public static string sVpadVersion;
        public static int firmVerNum;
        public static string sTemplate;
    }
    
    
}
