/*
 * Works on hex strings with two characters per byte. Offsets and lengths are given in bytes.
 * Multi-byte values are read little-endian by reversing the byte pairs before parsing. An
 * out-of-range read gives "00" instead of throwing, so callers see zero and carry on.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace Quadaro
{
    static class Hexadecimal
    {
        // Extract substring
        public static string HexSubstring(string Content, uint Start, uint Length)
        {
            int StartInt = (int)Start;
            int LengthInt = (int)Length;
            // Stop is the character index just past the slice. For Start 2 and Length 3 it is 10,
            // so characters 4 to 9 are taken.
            int Stop = StartInt * 2 + LengthInt * 2;

            // uint values above int.MaxValue turn negative in the casts above and also end here.
            if ((StartInt < 0) || (LengthInt <= 0) || Stop > Content.Length)
                return "00";

            return Content.Substring(StartInt * 2, LengthInt * 2);
        }

        // Reverse the byte order (LittleEndian)
        public static string HexReverse(string Hex)
        {
            string NewString = "";
            // Pairs are taken from the end, so "A1B2C3" becomes "C3B2A1". A lone odd character is
            // dropped.
            while (Hex.Length >= 2)
            {
                NewString += Hex.Substring(Hex.Length - 2, 2);
                Hex = Hex.Substring(0, Hex.Length - 2);
            }
            return NewString;
        }

        // Extract substring, and convert into LittleEndian
        public static string HexExtract(string Content, uint Start, uint Length)
        {
            return HexReverse(HexSubstring(Content, Start, Length));
        }

        // Extract substring, and convert into UINT32
        public static uint HexExtract32(string Content, uint Start, uint Length)
        {
            // More than eight hex digits would overflow this conversion. A failed HexSubstring
            // gives "00", which converts to zero.
            return Convert.ToUInt32(HexExtract(Content, Start, Length), 16);
        }

        // Extract substring, and convert into UINT64
        public static ulong HexExtract64(string Content, uint Start, uint Length)
        {
            return Convert.ToUInt64(HexExtract(Content, Start, Length), 16);
        }

        // Convert hexadecimal to ASCII
        public static string HexToASCII(string Hex)
        {
            string s = "";
            
            while (Hex.Length > 0)
            {

                // Each byte becomes one character, and the first 00 byte ends the text, so
                // "414200FF" gives "AB".
                uint i = Convert.ToUInt32(Hex.Substring(0, 2), 16);
                if (i == 0x00)
                    break;

                s += Convert.ToChar(i).ToString();

                int OffsetInt = Hex.Length - 2;
                if (OffsetInt < 0)
                    break;
                
                Hex = Hex.Substring(2, OffsetInt);

            }

            return s;
        }

        // Encode for cache
        public static string HexKey(string Text)
        {
            // The same text always gives the same key; Dico.Add uses it as its dictionary key.
            return Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(Text));
        }

        // Compute the 4-bytes experience
        public static uint Experience(string Content, uint Offset)
        {
            return Hexadecimal.HexExtract32(Content, Offset, 4);
        }

        // Compute the full experience
        public static ulong ExperienceDecimal(string Content, uint PowerOffset, uint ExtraOffset)
        {
            uint Power = Hexadecimal.Experience(Content, PowerOffset);
            uint Extra = Hexadecimal.Experience(Content, ExtraOffset);
            // Multiple is 2^32, so Power forms the upper 32 bits. For example, Power 1 and Extra 5
            // give 4294967301.
            ulong Multiple = Convert.ToUInt64("FFFFFFFF", 16) + 1;
            return Multiple * Power + Extra;
        }
    }
}
