/*
 * Drives the Table form without a user. The tests build client files of fixed-size records on
 * disk, write them into the form's private text boxes, run its private Work method by reflection
 * and read the grid's DataTable back. A form timer closes the modal windows that Work or
 * Folder.Select open, so those calls return, and their captions are kept for the asserts. Tests
 * share the registry, files beside the program and static fields, so the assembly attribute runs
 * every test class one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Quadaro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Table.Tests
{
    public class TableTests
    {
        // A private field of the form, such as a control
        static T Field<T>(Form Form, string Name)
        {
            // Reads a private instance field of Table by reflection; a wrong name makes GetField
            // return null and the call throw.
            return (T)typeof(Table).GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        // A client file: Padding bytes, then 788-byte records with the given IDs and names
        static string Client(int Padding, bool Terminated, params string[] Names)
        {
            // When Terminated is set, one extra all-zero record follows the last name, giving an
            // empty ID.
            byte[] Data = new byte[Padding + 788 * (Names.Length + (Terminated ? 1 : 0))];
            for (int Index = 0; Index < Names.Length; Index++)
            {
                int Begin = Padding + 788 * Index;
                // The ID 0x1000 + Index is stored little-endian, so the second record's ID reads
                // "01100000" in the grid.
                BitConverter.GetBytes(0x1000 + Index).CopyTo(Data, Begin);
                Encoding.ASCII.GetBytes(Names[Index]).CopyTo(Data, Begin + 4);
                // The second record gets 6 at offset 124 and the others get 2; the grid shows
                // "True" for the second record and "False" for the third.
                Data[Begin + 124] = (byte)(Index == 1 ? 6 : 2);
            }
            string FileName = Path.GetTempFileName();
            File.WriteAllBytes(FileName, Data);
            return FileName;
        }

        // Runs Action, closing each modal window (message box, file dialog) that it opens, and gives their captions
        static List<string> Dismissing(Action Action)
        {
            List<string> Captions = new List<string>();
            using (Timer Timer = new Timer { Interval = 100 })
            {
                // This form timer ticks on the UI thread, and a modal window runs its own message
                // loop, so ticks still fire while Action is blocked.
                Timer.Tick += delegate
                {
                    foreach (Form Open in Application.OpenForms)
                        if (Open.Modal)
                        {
                            Captions.Add(Open.Text);
                            Open.Close();
                            // Closing a window changes Application.OpenForms, so the loop stops
                            // after one window and a later tick handles the next.
                            return;
                        }
                };
                Timer.Start();
                Action();
            }
            return Captions;
        }

        // Captions of the messages that the last Parse showed
        static List<string> Shown;

        // Runs what the Browse handler starts, on the given client and start, and gives the grid's table
        static DataTable Parse(string FileName, string Start)
        {
            using (Table Form = new Table())
            {
                Form.Show();
                Field<TextBox>(Form, "PathBox").Text = FileName;
                Field<TextBox>(Form, "StartBox").Text = Start;
                // Work is called directly and synchronously, so the grid is filled by the time
                // Invoke returns.
                Shown = Dismissing(() => typeof(Table).GetMethod("Work", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, null));
                File.Delete(FileName);
                // The Browse button must be enabled again after Work, including when Work refused
                // the input.
                Assert.True(Field<Button>(Form, "BrowseButton").Enabled);
                return (DataTable)Field<DataGridView>(Form, "ResultGrid").DataSource;
            }
        }

        [Fact]
        public void BrowseListsTheRecordsUpToAnEmptyID()
        {
            // The start "100", read as hexadecimal, equals the 0x100 bytes of padding, so the
            // first record is found.
            DataTable Results = Parse(Client(0x100, true, "Sword", "Great axe", "Shield"), "100");

            Assert.Equal(3, Results.Rows.Count);
            // Each row holds the index as a number and as text, the record's ID in hex, its name
            // and a flag.
            Assert.Equal(new object[] { 1, "1", "01100000", "Great axe", "True" }, Results.Rows[1].ItemArray);
            Assert.Equal(new object[] { 2, "2", "02100000", "Shield", "False" }, Results.Rows[2].ItemArray);
        }

        [Fact]
        public void BrowseStopsAtTheEndOfTheFile()
        {
            // Without the empty record, the listing ends at the end of the file and shows no
            // message.
            Assert.Equal(3, Parse(Client(0x100, false, "Sword", "Great axe", "Shield"), "100").Rows.Count);
            Assert.Empty(Shown);
        }

        [Fact]
        public void BrowseRefusesAStartOfMoreThanEightDigits()
        {
            // A nine-digit start shows the "Error !" message and leaves the grid without a data
            // source.
            Assert.Null(Parse(Client(0x100, true, "Sword"), "123456789"));
            Assert.Equal(new[] { "Error !" }, Shown);
        }

        [Fact]
        public void BrowseCancelledKeepsTheSavedClient()
        {
            Regedit.Save("ClientPath", "client.exe");
            TextBox Box = new TextBox();
            // Folder.Select opens a dialog captioned "Open". The timer closes it, which counts as
            // cancelling, so the saved client path stays as it was.
            Assert.Equal(new[] { "Open" }, Dismissing(() => Folder.Select(ref Box, true, "ClientPath")));
            Assert.Equal("client.exe", Regedit.Open("ClientPath"));
        }

        [Fact]
        public void StartRestoresTheSavedClientOnlyIfItExists()
        {
            // GetTempFileName creates the file, so the constructor finds it and shows the saved
            // path; once the file is deleted, the form falls back to its prompt text.
            string FileName = Path.GetTempFileName();
            Regedit.Save("ClientPath", FileName);
            using (Table Form = new Table())
            {
                Assert.Equal(FileName, Field<TextBox>(Form, "PathBox").Text);
            }

            File.Delete(FileName);
            using (Table Form = new Table())
            {
                Assert.Equal("Select the client executable", Field<TextBox>(Form, "PathBox").Text);
            }
        }
    }
}
