using System.Collections;
using System.Collections.Generic;

namespace Quadaro
{
    static class Dico
    {
        // Add an entry
        public static bool Add(ref Dictionary<string, ArrayList> Collector, string Character, string Name, uint Head, uint Checksum)
        {
            // Rejects entries with an empty name or a zero head or checksum, so failed parses
            // never reach the collector.
            if (Name != "" && Head != 0 && Checksum != 0)
            {
                // The key is the Base64 of the name, decimal head and checksum joined by "|", so
                // the same item gets the same key every time, and no other item gets it.
                string Key = Hexadecimal.HexKey(Name + "|" + Head.ToString() + "|" + Checksum.ToString());
                if (!Collector.ContainsKey(Key))
                {
                    // List layout: name, head, checksum, then one or more characters that hold the
                    // item.
                    ArrayList Entry = new ArrayList();
                    Entry.Add(Name);             // Name of the item
                    Entry.Add(Head.ToString());  // Head
                    Entry.Add(Checksum.ToString()); // Checksum
                    Entry.Add(Character);     // Character

                    // Add the result
                    Collector.Add(Key, Entry);

                    // True only when a new item key is created. Adding a character to an existing
                    // key returns false, so callers count distinct items.
                    return true;
                }
                else
                if (!Collector[Key].Contains(Character))
                {
                    // Add the character
                    Collector[Key].Add(Character);
                }
            }

            return false;
        }
    }
}
