/*
 * Keeps string settings as named values under one key in the current user's registry hive. Open
 * returns "" when the key or the value is missing, and Save creates the key on first use.
 */
using Microsoft.Win32;

namespace Quadaro
{
    static class Regedit
    {
        // Read a value from the registry
        public static string Open(string Name)
        {
            string Value = "";
            RegistryKey Key = Registry.CurrentUser.OpenSubKey("Software\\Quadaro");

            if (Key != null)
            {
                // A stored value that is not a string makes this cast throw.
                if (Key.GetValue(Name) != null)
                    Value = (string)Key.GetValue(Name);

                Key.Close();
            }

            return Value;
        }

        // Save a value into the registry
        public static void Save(string Name, string Value)
        {
            RegistryKey Key = Registry.CurrentUser.CreateSubKey("Software\\Quadaro", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (Key != null)
            {
                Key.SetValue(Name, Value);
                Key.Close();
            }
        }
    }
}
