/*
 * Reads a whole file into memory and returns its bytes as one uppercase hex string with two
 * characters per byte, which is the form the Hexadecimal helpers take. The one-argument overload
 * starts with a 4000-byte buffer, and the buffer grows as needed.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Quadaro
{
    static class FileReader
    {
        // Default : 4 kbytes
        public static String OpenBinary(String FileName)
        {
            return OpenBinary(FileName, 4000);
        }

        // Open a file
        public static String OpenBinary(String FileName, int Length)
        {
            // Throws on a missing file. Table.Work catches this and shows its message.
            if (!File.Exists(FileName))
                throw new Exception("The file doesn't exist");

            FileStream F = new FileStream(FileName, FileMode.Open, FileAccess.Read);

            byte[] Buffer = new byte[Length];
            int BytesRead = 0, B;

            // Read fills the buffer from BytesRead onward. Once the buffer is full, one probe byte
            // decides what happens: at end of file the loop stops, otherwise the buffer doubles
            // and keeps the probe byte. A file of exactly 4000 bytes therefore ends with no
            // growth.
            while ((B = F.Read(Buffer, BytesRead, Buffer.Length - BytesRead)) > 0)
            {
                BytesRead += B;
                if (BytesRead == Buffer.Length)
                {
                    int Char = F.ReadByte();
                    if (Char == -1) break;
                    byte[] TempBuff = new byte[Buffer.Length * 2];
                    Array.Copy(Buffer, TempBuff, Buffer.Length);
                    TempBuff[BytesRead] = (byte)Char;
                    Buffer = TempBuff;
                    BytesRead++;
                }
            }
            F.Close();
            // The buffer is trimmed to the bytes actually read, so the hex string holds no
            // trailing zeros from unused space.
            byte[] NewBuffer = new byte[BytesRead];
            Array.Copy(Buffer, NewBuffer, BytesRead);

            // BitConverter gives pairs such as "0A-FF"; removing the dashes leaves "0AFF".
            return BitConverter.ToString(NewBuffer).Replace("-", "");
        }
    }
}
