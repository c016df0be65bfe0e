namespace Quadaro
{
    static class Exclude
    {
        // Exclusive string
        public static string Exclusive = "";

        // Should we exclude everything except this item
        public static bool Item (string Name)
        {
            // True means the item is excluded. When Exclusive is set, any name not containing it
            // is dropped, ignoring case.
            if (Exclude.Exclusive != "")
                return Name.ToLower().IndexOf(Exclude.Exclusive.ToLower()) == -1;

            // Without a filter, only names containing "potion" are excluded.
            return Name.ToLower().IndexOf("potion") != -1;
        }
    }
}
