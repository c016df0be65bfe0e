using Quadaro;
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Table
{
    public partial class Table : Form
    {
        // Background thread for the client parsing
        Thread Worker;

        // Table
        DataTable Results;

        // Constructor
        public Table()
        {
            // Results is still null here. The grid gets its real table from Work once parsing
            // finishes.
            InitializeComponent();
        
            // Restores the last client path only if that file still exists.
            Folder.RegistryOpen(ref this.PathBox, "ClientPath");
            ResultGrid.DataSource = this.Results;
        }

        // Open the client, select its path
        void SelectFolder(object sender, EventArgs e)
        {
            // Select folder
            Folder.Select(ref this.PathBox, true, "ClientPath");

            // Launch the worker
            Worker = new Thread(new ThreadStart(this.Work));
            // Parsing runs off the UI thread. Every control change from Work therefore goes
            // through the UI helpers, which use Invoke.
            Worker.Start();

            // Disable the button
            UI.EnableButton(ref BrowseButton, false);

            // RO edit text
            UI.ROText(ref this.StartBox, true);
        }

        // Execution thread
        void Work()
        {
            // Content of the client
            String Data;
            
            // Start position
            String Start = UI.GetText(ref this.StartBox);
            // Only one to eight hex digits are accepted, with no 0x prefix, so the uint conversion
            // below cannot overflow.
            Match HexStart = Regex.Match(Start, @"^[0-9a-f]{1,8}$", RegexOptions.IgnoreCase);

            if (!HexStart.Success)
            {
                MessageBox.Show("Invalid start, it must be an hexadecimal number.", "Error !", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // Start
                uint Begin = Convert.ToUInt32(Start, 16);

                // Any parse or file error is shown. The controls below are re-enabled in every
                // case.
                try
                {
                    // Create list
                    this.Results = new DataTable();
                    
                    // Column names are also the keys used for each row below; rename both
                    // together.
                    this.Results.Columns.Add(new DataColumn("#", System.Type.GetType("System.Int32")));
                    this.Results.Columns.Add(new DataColumn("# (hex)", System.Type.GetType("System.String")));
                    this.Results.Columns.Add(new DataColumn("ID", System.Type.GetType("System.String")));
                    this.Results.Columns.Add(new DataColumn("Name", System.Type.GetType("System.String")));
                    this.Results.Columns.Add(new DataColumn("2H (inv. flag)", System.Type.GetType("System.String")));

                    // Open file
                    Data = FileReader.OpenBinary(UI.GetText(ref this.PathBox));

                    // Zero-based record number, shown in decimal and in hex (26 becomes "1A").
                    int Record = 0;

                    // Analyze
                    while (Begin + 201 < Data.Length / 2)
                    {
                        // Extract ID
                        string ID   = Hexadecimal.HexSubstring(Data, Begin, 4);

                        // Empty, no more content
                        if (ID == "00000000")
                            break;

                        // New row
                        DataRow Row = this.Results.NewRow();

                        // Record number in hex
                        string RecordHex = Record.ToString("X");

                        // Build the row
                        Row["#"] = Record;
                        // Record layout in bytes: ID at 0 (4 bytes), name at 4 (31 bytes,
                        // zero-terminated), flag byte at 124. The stride is 788.
                        Row["# (hex)"] = RecordHex;
                        Row["ID"] = ID;
                        // A name filling all 31 bytes without a zero byte is shown at full length.
                        Row["Name"] = Hexadecimal.HexToASCII(Hexadecimal.HexSubstring(Data, Begin + 4, 31));
                        // Stored as the text "True" or "False", because the column is typed as a
                        // string.
                        Row["2H (inv. flag)"] = (Hexadecimal.HexSubstring(Data, Begin + 124, 1) == "06").ToString();

                        // Add the row
                        this.Results.Rows.Add(Row);

                        // Next part
                        Begin += 788;

                        // Increment +1
                        Record += 1;
                    }

                    // Update
                    UI.DataGridResult(ref this.ResultGrid, this.Results);

                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, "Error !", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Update interaction
            UI.EnableButton(ref BrowseButton, true);
            // Runs after both the invalid-input path and the parse path, so the form is never left
            // locked.
            UI.ROText(ref this.StartBox, false);
        }

        // Restore from tray
        private void TrayRestore(object sender, MouseEventArgs e)
        {
            // Show must come before restoring the state. The window was hidden, not just
            // minimized.
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        // Minimized ? Disable the taskbar button's and the window
        private void TrayMinimize(object sender, EventArgs e)
        {
            // Resize fires on every size change; only the minimized state hides the window, which
            // also removes the taskbar button.
            if (FormWindowState.Minimized == this.WindowState)
            {
                this.Hide();
            }
        }
    }
}
