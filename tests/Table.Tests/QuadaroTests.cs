/*
 * Builds character and warehouse files as hex strings in memory, parses them into one shared
 * collector, and checks the collector's merge rules, the item filter, the report and error logs,
 * the server folder scan, the registry-saved folder, hex reading and control updates from another
 * thread. The collector is a dictionary of ArrayLists in which each entry holds a name, an amount,
 * a save value and then its owners. A warehouse item that matches a character item therefore adds
 * an owner rather than a new entry. Static settings such as Exclude.Exclusive and
 * Folder.ServerPath are changed inside single tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quadaro;
using Xunit;

namespace Table.Tests
{
    public class QuadaroTests
    {
        /// <summary>
        /// Gives four bytes in the machine's byte order, little-endian on usual hardware, as eight
        /// uppercase hex digits; Hex(3) gives "03000000".
        /// </summary>
        static string Hex(uint Value)
        {
            return BitConverter.ToString(BitConverter.GetBytes(Value)).Replace("-", "");
        }

        /// <summary>
        /// Gives the ASCII code of each character as two hex digits, so "ab" gives "6162".
        /// </summary>
        static string Text(string Name)
        {
            return BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(Name)).Replace("-", "");
        }

        // One item record of a character file; Middle holds the bytes between the index and the amount
        static string Record(string Middle, uint Amount, string SaveTag, uint Save, string Name)
        {
            // The name field stores Name.Length + 3 as one hex byte, so "Long bow" (8 characters)
            // gets "0B", followed by three zero bytes and then the name.
            string Body = "84020000" + Middle + "04" + Hex(Amount) + SaveTag + "04" + Hex(Save)
                + "86" + (Name.Length + 3).ToString("X2") + "000000" + Text(Name);
            // Body counts hex digits, so half of it is its byte size; the leading size also counts
            // its own four bytes.
            return Hex((uint)Body.Length / 2 + 4) + Body;
        }

        // A character file: the item count at byte 1764, the block size at 1772, the block at 1776
        static string Character(int Count, params string[] Records)
        {
            string Block = string.Concat(Records);
            // 1764 zero bytes take 3528 hex digits, which puts the count at byte 1764; the block
            // size is given in bytes, half the block's hex length.
            return new string('0', 1764 * 2) + Hex((uint)Count) + "00000000" + Hex((uint)Block.Length / 2) + Block;
        }

        /// <summary>
        /// These are the two Middle fragments. The tests pair Listed with save tag "83" and Worn
        /// with save tag "84".
        /// </summary>
        const string Listed = "830100" + "8A";
        const string Worn = "820100" + "820100" + "87";

        // A warehouse file of one item: the type at byte 4, the inventory size at 48, then the record
        static string Warehouse(byte Type, uint Head, uint Checksum, string Name)
        {
            // Only the low three bytes of Checksum are written: Hex(0x123456) is "56341200" and
            // Substring(0, 6) keeps "563412", which the parser is expected to read back as
            // 1193046. Head comes back as the amount.
            string Item = "00" + "8E00" + "8B00" + "8300" + "8300" + "B700" + "8200" + "BF00" + "8700" + "8300" + "8300"
                + "8200" + "8300" + "8200" + "A004" + Hex(Head) + "8307" + "00000000" + Hex(Checksum).Substring(0, 6)
                + "82" + (Name.Length + 3).ToString("X2") + "000000" + Text(Name) + "A5";
            // Four zero bytes, the type byte and 43 zero bytes make 48 bytes, which puts the
            // inventory size at byte 48; that size covers the item plus its own four bytes.
            return "00000000" + Type.ToString("X2") + new string('0', 43 * 2) + Hex((uint)Item.Length / 2 + 4) + Item;
        }

        [Fact]
        public void CharacterAndWarehouseItemsGoIntoOneCollector()
        {
            Dictionary<string, ArrayList> Collector = new Dictionary<string, ArrayList>();
            string Content = Character(2, Record(Listed, 3, "83", 77, "Long bow"), Record(Listed, 5, "83", 78, "Small potion"));

            // Only one of the two character records counts: "Small potion" is absent from the
            // collector, in line with Exclude.Item returning true for potion names.
            Assert.Equal(1, Inventory.Parse("Hero", Content, ref Collector));
            Assert.Equal(1, Quadaro.Warehouse.Parse("acc", Warehouse(0, 9, 0x123456, "Helmet"), ref Collector));
            // This warehouse item has amount 3 and save 77, matching the character's Long bow.
            // Parse therefore returns 0 and appends "(WH)acc" to that entry's owners instead of
            // adding a second entry.
            Assert.Equal(0, Quadaro.Warehouse.Parse("acc", Warehouse(3, 3, 77, "Long bow"), ref Collector));

            // Each entry holds strings in the order name, amount, save, then its owners in the
            // order they were added.
            Assert.Equal(new object[] { "Long bow", "3", "77", "Hero", "(WH)acc" }, Collector.Values.First().ToArray());
            Assert.Equal(new object[] { "Helmet", "9", "1193046", "(WH)acc" }, Collector.Values.Last().ToArray());
        }

        [Fact]
        public void WornItemIsCollectedWithItsSaveValue()
        {
            Dictionary<string, ArrayList> Collector = new Dictionary<string, ArrayList>();

            // 0x12345678 is 305419896, so a worn record keeps its whole four-byte save, unlike the
            // three bytes of a warehouse checksum.
            Assert.Equal(1, Inventory.Parse("Hero", Character(1, Record(Worn, 1, "84", 0x12345678, "Plate")), ref Collector));
            Assert.Equal(new object[] { "Plate", "1", "305419896", "Hero" }, Collector.Values.Single().ToArray());
        }

        [Fact]
        public void EmptyCharacterAndWarehouseGiveNothing()
        {
            Dictionary<string, ArrayList> Collector = new Dictionary<string, ArrayList>();

            // The count at byte 1764 is zero, so the record in the block is ignored even though it
            // is well formed.
            Assert.Equal(0, Inventory.Parse("Hero", Character(0, Record(Listed, 3, "83", 77, "Long bow")), ref Collector));
            // Type 255 at byte 4 yields nothing, while types 0 and 3 in the first test are read.
            Assert.Equal(0, Quadaro.Warehouse.Parse("acc", Warehouse(255, 9, 0x123456, "Helmet"), ref Collector));
            Assert.Empty(Collector);
        }

        [Fact]
        public void CollectorKeepsOneEntryPerItemAndRefusesBrokenOnes()
        {
            Dictionary<string, ArrayList> Collector = new Dictionary<string, ArrayList>();

            // An entry is identified by name, amount and save. The same triple from another owner
            // returns false but adds that owner, the same owner again changes nothing, and a new
            // save value makes a second entry.
            Assert.True(Dico.Add(ref Collector, "A", "Sword", 1, 2));
            Assert.False(Dico.Add(ref Collector, "B", "Sword", 1, 2));
            Assert.False(Dico.Add(ref Collector, "A", "Sword", 1, 2));
            Assert.True(Dico.Add(ref Collector, "A", "Sword", 1, 3));
            Assert.Equal(new object[] { "Sword", "1", "2", "A", "B" }, Collector.Values.First().ToArray());

            // An empty name, a zero amount or a zero save is refused, so the count stays at the
            // two Sword entries.
            Assert.False(Dico.Add(ref Collector, "A", "", 1, 2));
            Assert.False(Dico.Add(ref Collector, "A", "Axe", 0, 2));
            Assert.False(Dico.Add(ref Collector, "A", "Axe", 1, 0));
            Assert.Equal(2, Collector.Count);
        }

        [Fact]
        public void ExclusiveKeepsOnlyTheNamesThatContainIt()
        {
            Assert.True(Exclude.Item("Big POTION"));
            // Exclusive is static and read by every Exclude.Item call, so it is cleared in finally
            // to keep later parses unaffected.
            Exclude.Exclusive = "Sword";
            try
            {
                // With Exclusive set, names that contain it, ignoring case, are kept (false) and
                // all others are excluded; "Big POTION" above shows that the potion rule also
                // ignores case.
                Assert.False(Exclude.Item("long sword"));
                Assert.True(Exclude.Item("Big axe"));
                Assert.True(Exclude.Item("Potion"));
            }
            finally
            {
                Exclude.Exclusive = "";
            }
        }

        // Reads back and deletes the one report that matches Pattern beside the program
        static string[] Report(string Pattern)
        {
            // Single throws when no report or several reports match, and deleting the file keeps a
            // later run from finding two.
            string FileName = Directory.GetFiles(Application.StartupPath, Pattern).Single();
            string[] Lines = File.ReadAllLines(FileName);
            File.Delete(FileName);
            return Lines;
        }

        [Fact]
        public void ReportsListTheSharedItemsOrEveryItem()
        {
            Dictionary<string, ArrayList> Collector = new Dictionary<string, ArrayList>();
            Dico.Add(ref Collector, "A", "Sword", 1, 2);
            Dico.Add(ref Collector, "B", "Sword", 1, 2);
            Dico.Add(ref Collector, "A", "Axe", 3, 4);

            Log.WriteItem("ItemTest", ref Collector);
            // The item report lists only entries with more than one owner, one line each: name,
            // amount, save and the owners joined by ", ", with double tabs between the fields.
            Assert.Equal(new[] { "Sword\t\t1\t\t2\t\tA, B" }, Report("ItemTest_*.log"));

            Log.WriteFind("FindTest", "Long sword", ref Collector);
            // The find report's file name carries the search text with spaces turned into
            // underscores, and the report lists every entry, shared or not.
            Assert.Equal(new[] { "Sword\t\t1\t\t2\t\tA, B", "Axe\t\t3\t\t4\t\tA" }, Report("FindTest_Long_sword_*.log"));
        }

        [Fact]
        public void ErrorLogAppendsATimestampedLine()
        {
            string FileName = Path.Combine(Application.StartupPath, "error.log");
            // Counting the lines first lets the test pass whether or not earlier runs left
            // error.log behind.
            int Before = File.Exists(FileName) ? File.ReadAllLines(FileName).Length : 0;

            Error.Log("Broken file");

            string[] Lines = File.ReadAllLines(FileName);
            Assert.Equal(Before + 1, Lines.Length);
            Assert.Matches(@"^\[.+\] Broken file$", Lines.Last());
        }

        [Fact]
        public void NamesGiveTheirBucketAndReservedNamesAreKnown()
        {
            // "ab" is expected to give bucket 131.
            Assert.Equal(131, Folder.Number("ab"));
            // Reserved names are expected to match whatever their case.
            Assert.True(Folder.Pound("com1") && Folder.Pound("LPT9") && Folder.Pound("PRN") && Folder.Pound("Conan"));
            Assert.False(Folder.Pound("COMA") || Folder.Pound("PRNT") || Folder.Pound("LPT12") || Folder.Pound("Al"));
        }

        [Fact]
        public void ServerFolderListsItsCharactersAndWarehouses()
        {
            // A fresh folder under the temp path keeps the test apart from any real server;
            // finally deletes it recursively.
            string Server = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(Server, "dataserver", "userdata", "3"));
            Directory.CreateDirectory(Path.Combine(Server, "dataserver", "warehouse", "3"));
            File.WriteAllText(Path.Combine(Server, "dataserver", "userdata", "3", "Hero.dat"), "");
            // Hero.txt sits beside Hero.dat so the test checks that Characters returns only the
            // .dat file.
            File.WriteAllText(Path.Combine(Server, "dataserver", "userdata", "3", "Hero.txt"), "");
            File.WriteAllText(Path.Combine(Server, "dataserver", "warehouse", "3", "acc.war"), "");
            Folder.ServerPath = Server;
            try
            {
                Assert.True(Folder.Server() && Folder.Dataserver() && Folder.Dataserver("userdata", 3));
                // No folder 4 was created, so Dataserver must report it as missing.
                Assert.False(Folder.Dataserver("userdata", 4));
                Assert.Equal("Hero.dat", Path.GetFileName(Folder.Characters(3).Single()));
                Assert.Equal("acc.war", Path.GetFileName(Folder.Warehouses(3).Single()));
            }
            finally
            {
                Directory.Delete(Server, true);
            }
        }

        [Fact]
        public void SavedServerFolderIsRestoredOnlyIfItExists()
        {
            string Server = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Server);
            TextBox Box = new TextBox();
            // The folder is saved to the registry and read back into Box; once the folder is
            // deleted, RegistryOpen must leave Box empty.
            Folder.RegistrySave(Server);

            Folder.RegistryOpen(ref Box);
            Assert.Equal(Server, Box.Text);

            Directory.Delete(Server);
            Box.Text = "";
            Folder.RegistryOpen(ref Box);
            Assert.Equal("", Box.Text);
        }

        [Fact]
        public void FilesAndHexValuesAreReadWhole()
        {
            // Index * 7 cast to byte wraps modulo 256, and because 7 is odd the first 256 indexes
            // already cover every byte value.
            byte[] Data = Enumerable.Range(0, 9000).Select(Index => (byte)(Index * 7)).ToArray();
            string FileName = Path.GetTempFileName();
            File.WriteAllBytes(FileName, Data);
            string Content = FileReader.OpenBinary(FileName);
            // Closed again, so the file can be written
            File.WriteAllBytes(FileName, Data);
            File.Delete(FileName);

            // OpenBinary gives the whole file as uppercase hex without separators, two digits per
            // byte.
            Assert.Equal(BitConverter.ToString(Data).Replace("-", ""), Content);
            Assert.Equal("00", Hexadecimal.HexSubstring(Content, 8999, 2));
            // The two four-byte little-endian values 1 and 5 combine with the first as the high
            // part: 1 × 4294967296 + 5 = 4294967301.
            Assert.Equal(4294967301UL, Hexadecimal.ExperienceDecimal("01000000" + "05000000", 0, 4));
        }

        [Fact]
        public void WorkerThreadUpdatesTheControls()
        {
            using (Form Form = new Form())
            {
                TextBox Box = new TextBox();
                CheckBox Check = new CheckBox();
                ProgressBar Bar = new ProgressBar();
                Form.Controls.AddRange(new Control[] { Box, Check, Bar });
                // Showing the form gives the controls window handles before the worker thread
                // touches them.
                Form.Show();
                // Log.Update puts a bracketed timestamp before the text, while UpdateText with
                // true appends the plain text; both end the line with a newline.
                Log.Update(ref Box, "First");

                Thread Worker = new Thread(() =>
                {
                    UI.UpdateText(ref Box, "Second", true);
                    UI.EnableCheck(ref Check, false);
                    Progress.Maximum(ref Bar, 500);
                    Progress.Update(ref Bar, 400);
                });
                Worker.Start();
                // Polling Join every 10 ms with DoEvents in between keeps the UI thread pumping
                // messages, so any call the worker marshals to it can run.
                while (!Worker.Join(10))
                    Application.DoEvents();

                Assert.Matches(@"^\[.+\] First\r?\nSecond\r?\n$", Box.Text);
                Assert.False(Check.Enabled);
                Assert.Equal(400, Bar.Value);
            }
        }
    }
}
