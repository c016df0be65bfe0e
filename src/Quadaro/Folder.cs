/*
 * Lets the user pick a client file or a server folder through a dialog and stores the choice as a
 * named registry value. On start, RegistryOpen fills a text box back from that value. A pick
 * changes the box, the registry and the shared ServerPath only when the dialog ends with OK.
 */
using System.IO;
using System.Windows.Forms;

namespace Quadaro
{
    static partial class Folder
    {
        // Open a dialog selection
        public static void Select(ref TextBox Box, bool File, string RegistryKey)
        {
            DialogResult Result;
            string Text = "";

            // Pending window messages are handled before the modal dialog opens.
            Application.DoEvents();

            if (File)
            {
                OpenFileDialog Clients = new OpenFileDialog();
                Clients.InitialDirectory = @"C:\";
                Clients.Filter = "zEmu Clients|*.exe";

                // The file name is taken even on Cancel, but it is used only below and only on OK.
                Result = Clients.ShowDialog();
                Text = Clients.FileName;

                // Save in register, only on OK
                if (Result == DialogResult.OK)
                    Regedit.Save(RegistryKey, Text);
            }
            else
            {
                FolderBrowserDialog Servers = new FolderBrowserDialog();
                Servers.ShowNewFolderButton = false;
                // The folder dialog opens at the path already shown in the box.
                Servers.SelectedPath = Box.Text;


                Result = Servers.ShowDialog();
                Text = Servers.SelectedPath;

                // The chosen folder becomes the server path, saved under the given name
                if (Result == DialogResult.OK)
                {
                    Folder.ServerPath = Text;
                    Regedit.Save(RegistryKey, Text);
                }
            }

            if (Result == DialogResult.OK)
            {
                // Show the folder
                Box.Text = Text;
            }
        }

        // Open the last folder
        public static void RegistryOpen(ref TextBox Box, string RegistryKey)
        {
            // A saved path is used only if it still exists as a file or a folder. An empty or
            // stale value leaves the box text unchanged.
            string OpenKey = Regedit.Open(RegistryKey);

            // Saved open and existing
            if (OpenKey != "" && (File.Exists(OpenKey) || Directory.Exists(OpenKey)))
                Box.Text = OpenKey;
        }
    }
}
