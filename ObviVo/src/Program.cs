/*
 * Holds the app's shared constants and its startup path, which makes sure only one copy runs,
 * prepares the native and config layers, then shows the main form until it closes. Main sets the
 * static paths before building Form1, so they are already filled when the form is constructed and
 * run. The class also offers two helpers: one checks IPv4 text and one saves a ListView as a CSV
 * file picked through a save dialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace ObviVo 
{
    static class Program 
    {
        public const string sProductName = "VPsign";
        public static string sExePath = "";
        public static string AddressBook = "";

        /// <summary>
        /// Command and reply tokens are compile-time constants, so any code that uses them holds a
        /// copy of the literal value.
        /// </summary>
        public const int UDPPORT = 25025;
        public const string Restart = "*R";
        public const string CopyToFlash = "*N";
        public const string AbortUpload = "*Q0";
        public const string ResetUpload = "*Q";
        public const string UploadData = "*U";
        public const string DHCPEnable = "*B";
        public const string Debug = "*D";
        public const string AssignIP = "*A";
        public const string GetAll = "G";
        public const string Echo = "X";

        //  System Commands
        public const string ClearLastError = "*SER";
        public const string Beep = "*SBZ2";
        public const string FactoryDefault = "*SFD";
        
        public const string Ack = "A";
        public const string Error = "E";
        public const string BadSequence = "S";
        public const string BadChecksum = "C";
        public const string Outofrange = "O";
        public const string Failed = "F";
        public const string Wait = "W";

        /// <summary>
        /// Set once in Main and left pointing at the running form, so other code can reach it
        /// through this field.
        /// </summary>
        public static Form1 MainFrm;

        [STAThread]
        static void Main()
        {
            // The count includes this process, so a length above one means another process has the
            // same name. In that case the || stops early and the file lock is never tried.
            System.Diagnostics.Process[] allprc = System.Diagnostics.Process.GetProcessesByName("ObviVo");
            if (allprc.Length > 1 || !IsFirstInstance())
            {
                Environment.Exit(0);
            }
            // Registration and config setup run only after the single-instance check has passed.
            WinDLL.VpsRegApplication();
            Common.ConfigInit();
            sExePath = AppDomain.CurrentDomain.BaseDirectory;
            // The file name is added straight onto the path, relying on BaseDirectory ending with
            // a separator.
            AddressBook = sExePath + "AddressBook.ini";
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainFrm = new Form1();
            Application.Run(MainFrm);
            // Exit after Run returns ends the process even if foreground threads are still alive.
            Environment.Exit(0);
        }

        /// <summary>
        /// Kept in a static field so the stream, and with it the byte lock, stays open for the
        /// whole life of the process.
        /// </summary>
        private static FileStream instanceLock;

        /// <summary>
        /// Whether no other ObviVo runs: Mono names every managed process after the runtime,
        /// so the instances also hold a lock on a file of their own.
        /// </summary>
        private static bool IsFirstInstance()
        {
            instanceLock = new FileStream(Path.Combine(Path.GetTempPath(), "ObviVo.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                // Locking byte 0 throws IOException when another process already holds it, which
                // is read as a second instance.
                instanceLock.Lock(0, 1);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static bool IsValidIP(string addr)
        {
            string pattern = @"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(pattern);
            bool valid = false;
            if (addr == "")
            {
                valid = false;
            }
            else
            {
                valid = re.IsMatch(addr);
            }
            return valid;
        }

        public static void ExportToCSV(ListView MyList, SaveFileDialog MySaveFileDialog)
        {
            // Prepare export and Set properties of the SaveFileDialog object
            MySaveFileDialog.Filter = "csv files (*.csv)|*.csv";
            MySaveFileDialog.FileName = "Devices";
            MySaveFileDialog.Title = "Export to Excel";

            //Create the content of the csv file
            StringBuilder csvcontent = new StringBuilder();
            // Quotes a field only if it holds a comma, quote or line break, doubling any inner
            // quotes. For example, a"b,c becomes "a""b,c".
            string Field(string text) => text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";

            //First Add the Columns;
            foreach (ColumnHeader MyColumn in MyList.Columns)
            {
                // Every row, headers included, ends with a trailing comma.
                csvcontent.Append(Field(MyColumn.Text) + ",");
            }
            csvcontent.AppendLine();

            //Add the Items
            foreach (ListViewItem MyListItem in MyList.Items)
            {
                // SubItems starts with the item's own text, so the first column is included.
                foreach (ListViewItem.ListViewSubItem itm in MyListItem.SubItems)
                {
                    if (itm.Text.Trim() == string.Empty)
                    {
                        // Blank or whitespace-only cells are written as a single space.
                        csvcontent.Append(" ,");
                    }
                    else
                    {
                        csvcontent.Append(Field(itm.Text) + ",");
                    }
                }
                csvcontent.AppendLine();
            }

            // Show the dialog and report the result
            DialogResult result = MySaveFileDialog.ShowDialog();
            // The content is built before the dialog opens; on cancel it is simply thrown away. If
            // the chosen file already exists, it is overwritten.
            if (result == DialogResult.OK)
            {
                //Write CSV file.
                StreamWriter swriter = new StreamWriter(MySaveFileDialog.FileName);
                swriter.Write(csvcontent.ToString());
                swriter.Close();
            }
        }
    }
}
