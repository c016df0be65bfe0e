/*
 * Walks the hex dump of one account's warehouse and adds each item it can fully decode to a shared
 * collector. The inventory is a run of tagged fields, each made of a one-byte tag, a one-byte
 * length and that many payload bytes; Pos moves over them in bytes. For each row, Parse follows a
 * fixed chain of expected tags. When every check passes, it reads a head value, a checksum and a
 * name, filters the name through Exclude.Item, and passes the item to Dico.Add under "(WH)" plus
 * the account. Every row ends in a skip loop that runs to the next 165 byte, and the method
 * returns how many new entries Dico added.
 */
using System;
using System.Collections.Generic;

namespace Quadaro
{
    static class Warehouse
    {
        // Parse warehouse
        public static int Parse(string Account, string Content, ref Dictionary<string, System.Collections.ArrayList> Collector)
        {
            // Size of the inventory
            uint TotalRows      = Hexadecimal.HexExtract32(Content, 24 * 2, 4);

            // Extract the inventory
            string  Inventory   = Hexadecimal.HexSubstring(Content, 24 * 2, TotalRows);

            // Start of the inventory
            uint Pos            = 2 * 2;

            // Verify the global type
            uint Type           = Hexadecimal.HexExtract32(Content, Pos, 1);

            // 255 = no items at all
            if (Type == 255)
                return 0;

            // Iterate all items
            int SubResults = 0;
            // Pos and TotalRows are both byte offsets into Inventory. Inventory starts at byte 48
            // of Content, the same place the 4-byte little-endian size is read from, so the size
            // field sits at the start of Inventory. Reads past the end give 0 because HexSubstring
            // returns "00", and every pass still moves Pos forward, so the loop ends.
            while (Pos < TotalRows)
            {
                // Unused items
                uint i1, i2, i3, i4, i5;

                // Big items
                uint a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20, a21, a22, a23, a24, a25;

                // Name of the item
                string Name         = "";

                // Item information
                uint Head           = 0;
                // Head and Checksum stay 0 until they are read near the end of the chain. Dico.Add
                // rejects a zero head, a zero checksum or an empty name, so such items are dropped
                // even when fully decoded.
                uint Checksum       = 0;

                // Get the type of the row
                i1                  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                // The first byte of a row is used as a length: that byte and that many bytes after
                // it are skipped, so a value of 2 moves Pos by 3.
                Pos                 = Pos + i1 + 1;

                // Next row
                //                                  130 = 82
                i2                  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                // A 130 tag here is an optional field; its tag, length byte and payload are
                // skipped together, so a length of 4 moves Pos by 6. Any other value is left for
                // the next check.
                if (i2 == 130)
                {
                    Pos             = Pos + 1;
                    i3              = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                    Pos             = Pos + 1 + i3;
                }

                // Unknown parameter, type ?
                a1                  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                // From here on every level follows one pattern. The tag at Pos is read, and only
                // if it is in the accepted set does the parser step over the tag, the length byte
                // and the payload and go one level deeper. A failed check ends decoding for this
                // row with Pos still on that tag, and the skip loop below carries on from there.
                if (a1 >= 142 && a1 <= 159)
                {
                    Pos             = Pos + 1;
                    a2              = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                    Pos             = Pos + 1 + a2;

                    // 139 = 8B
                    a3              = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                    if (a3 == 139)
                    {
                        Pos         = Pos + 1;
                        a4          = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                        Pos         = Pos + 1 + a4;

                        // First, 131 = 83
                        a5          = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                        // First of two 131 fields in a row; both must be present to go deeper.
                        if (a5 == 131)
                        {
                            Pos     = Pos + 1;
                            a6      = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                            Pos     = Pos + 1 + a6;
  
                            // 131 = 83
                            a7      = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                            if (a7 == 131)
                            {
                                Pos = Pos + 1;
                                a8  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                Pos = Pos + 1 + a8;
                                
                                a9  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                // Accepted tag ranges are inclusive: 183 through 186 here, and 130
                                // through 131 at the next level.
                                if (a9 >= 183 && a9 <= 186)
                                {
                                    Pos = Pos + 1;
                                    a10 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                    Pos = Pos + 1 + a10;

                                    // 130 = 82
                                    a11 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                    if (a11 >= 130 && a11 <= 131)
                                    {
                                        Pos = Pos + 1;
                                        a12 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                        Pos = Pos + 1 + a12;

                                        // Optional block
                                        a13 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                        // Whether this optional 187 field is present (a13 == 187)
                                        // changes the later checks. If it is, a15 and a18 may also
                                        // be 131, and one more field is stepped over before a18 is
                                        // read.
                                        if (a13 == 187)
                                        {
                                            Pos = Pos + 1;
                                            a14 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                            Pos = Pos + 1 + a14;
                                        }

                                        a15 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                        // Without the 187 field only 191 passes here; with it, 131
                                        // is accepted as well.
                                        if (a15 == 191 || (a13 == 187 && a15 == 131))
                                        {
                                            Pos = Pos + 1;
                                            a16 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                            Pos = Pos + 1 + a16;
                                            
                                            // Unused
                                            i1  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                            
                                            // Optional block
                                            if (a13 == 187)
                                            {
                                                // Follows the same 187 flag as above: one more tag,
                                                // length and payload are stepped over before a18.
                                                Pos = Pos + 1;
                                                a17 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                Pos = Pos + 1 + a17;
                                            }

                                            a18 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                            // As with a15, 131 is only valid when the 187 field was
                                            // present.
                                            if (a18 == 135 || (a13 == 187 && a18 == 131))
                                            {
                                                Pos = Pos + 1;
                                                a19 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                Pos = Pos + 1 + a19;

                                                // First, 131 = 83
                                                a20 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                // Another pair of 131 fields; each is stepped over
                                                // in turn, and a missing one ends decoding.
                                                if (a20 == 131)
                                                {
                                                    Pos = Pos + 1;
                                                    a21 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                    Pos = Pos + 1 + a21;

                                                    // 131 = 83
                                                    a22 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                    if (a22 == 131)
                                                    {
                                                        Pos = Pos + 1;
                                                        a23 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                        Pos = Pos + 1 + a23;

                                                        // Islots
                                                        i2  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                        if (i2 >= 130 && i2 <= 131)
                                                        {
                                                            Pos = Pos + 1;
                                                            i3  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                            Pos = Pos + 1 + i3;

                                                            // 131 = 83
                                                            i4  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                            if (i4 == 131)
                                                            {
                                                                Pos = Pos + 1;
                                                                i5  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                Pos = Pos + 1 + i5;

                                                                a24 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                // A tag from 130 through 144 opens the part that
                                                                // holds the head, checksum and name.
                                                                if (a24 >= 130 && a24 <= 144)
                                                                {
                                                                    Pos = Pos + 1;
                                                                    a25 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                    Pos = Pos + 1 + a25;

                                                                    a1  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                    // For 144 or 140, three pieces are stepped over: the
                                                                    // matched field with its length and payload, one
                                                                    // lone byte, and then a length byte with that many
                                                                    // bytes.
                                                                    if (a1 == 144 || a1 == 140)
                                                                    {
                                                                        Pos = Pos + 1;
                                                                        a2  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1 + a2;

                                                                        // bypass
                                                                        Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1;

                                                                        a3  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1 + a3;
                                                                    }

                                                                    // 160 = A0, 138 = 8A
                                                                    a4  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                    // On 160 or 138 the head field starts right here.
                                                                    // Otherwise one whole field and then one unchecked
                                                                    // tag byte come before the head's length byte. Both
                                                                    // paths then read the head the same way.
                                                                    if (a4 == 160 || a4 == 138)
                                                                    {
                                                                        Pos = Pos + 1;

                                                                        // Head
                                                                        a5 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1;
                                                                        // Head is the 4 bytes right after the length byte,
                                                                        // read little-endian, so bytes 01 02 03 04 give
                                                                        // 0x04030201. Pos then moves by the length byte a5,
                                                                        // not by 4, so a longer field is skipped whole.
                                                                        Head = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Inventory, Pos, 4), 0, 4);
                                                                        Pos = Pos + a5;
                                                                    }
                                                                    else
                                                                    {
                                                                        // The tag here is not a head tag, so it is stepped
                                                                        // over together with its length and payload.
                                                                        Pos = Pos + 1;
                                                                        a5 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1 + a5;

                                                                        // The next byte is taken as a tag without any check
                                                                        // and stepped over alone.
                                                                        a4  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1;

                                                                        // Head
                                                                        a5 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos = Pos + 1;
                                                                        Head = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Inventory, Pos, 4), 0, 4);
                                                                        Pos = Pos + a5;
                                                                    }

                                                                    // Real type... 131 / 132
                                                                    a6  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                    // The checksum field is accepted only with tag 131
                                                                    // or 132.
                                                                    if (a6 >= 131 && a6 <= 132)
                                                                    {
                                                                        Pos     = Pos + 1;
                                                                        a7      = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        Pos     = Pos + 1;

                                                                        // Checksum
                                                                        Checksum = Hexadecimal.HexExtract32(Hexadecimal.HexSubstring(Inventory, Pos + 4, 3) + "00", 0, 4);

                                                                        // As with the head, Pos moves by the whole field
                                                                        // length a7, wherever the checksum sat inside the
                                                                        // field.
                                                                        Pos     = Pos + a7;

                                                                        a8      = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        // An optional 131 field between the checksum and the
                                                                        // name is stepped over.
                                                                        if (a8 == 131)
                                                                        {
                                                                            Pos = Pos + 1;
                                                                            a9  = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                            Pos = Pos + 1 + a9;
                                                                        }

                                                                        // Name
                                                                        a10     = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                        // The name field uses tag 130 or 134. A length byte
                                                                        // of 3 or less marks a short leading field. That
                                                                        // field is skipped, and the next tag and length are
                                                                        // taken as the name field's own, with the tag left
                                                                        // unchecked.
                                                                        if (a10 == 130 || a10 == 134)
                                                                        {
                                                                            Pos = Pos + 1;
                                                                            a11 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                            if (a11 <= 0x3)
                                                                            {
                                                                                Pos = Pos + a11 + 1;
                                                                                a10 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                                Pos = Pos + 1;
                                                                                a11 = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                                                                            }
                                                                            Pos     = Pos + 1;
                                                                            // The first 3 payload bytes are skipped and the rest
                                                                            // is read as text up to a 00 byte, so a length of 10
                                                                            // yields at most 7 characters. A length of exactly 3
                                                                            // gives HexSubstring a zero length, which returns
                                                                            // "00" and an empty name. Below 3, the uint
                                                                            // subtraction wraps to a huge value that turns
                                                                            // negative in the int cast, with the same empty
                                                                            // result, which Dico.Add rejects.
                                                                            Name    = Hexadecimal.HexToASCII(Hexadecimal.HexSubstring(Inventory, Pos + 3, a11 - 3));
                                                                            // Pos moves past the whole name field. Exclude.Item
                                                                            // returning true drops the item. Dico.Add returns
                                                                            // true only for a key it has not seen. An item
                                                                            // already collected under another character only
                                                                            // gains this character, and SubResults does not
                                                                            // rise.
                                                                            Pos     = Pos + a11;

                                                                            // Filtering
                                                                            if (!Exclude.Item(Name))
                                                                            {
                                                                                // Add
                                                                                if (Quadaro.Dico.Add(ref Collector, "(WH)" + Account, Name, Head, Checksum))
                                                                                    SubResults++;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // We don't care of everything else
                do
                {
                    uint SkipB;
                    // The skip loop starts wherever decoding stopped. A 255 byte is stepped over
                    // alone, and a 165 byte is stepped over and ends the row. Any other byte is a
                    // tag followed by a length byte and that much payload. For the bytes 07 03 AA
                    // BB CC A5, Pos moves by 5 and then by 1, and the row ends.
                    SkipB   = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                    if (SkipB == 255)
                    {
                        Pos = Pos + 1;
                    }
                    else
                    if (SkipB == 165)
                    {
                        Pos = Pos + 1;
                        break;
                    }
                    else
                    {
                        Pos     = Pos + 1;
                        uint SkipA      = Hexadecimal.HexExtract32(Inventory, Pos, 1);
                        // Past the end SkipA reads 0, so each pass still moves Pos by 2 until it
                        // reaches TotalRows.
                        Pos     = Pos + 1 + SkipA;
                    }
                }
                while (Pos < TotalRows);

            }

            // Returns the amount of sub results
            return SubResults;
        }

    }
}
