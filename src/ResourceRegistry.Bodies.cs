using System.Collections.Generic;

internal static partial class ResourceRegistry
{
    private static void StaticConstructorBody()
    {
        // List order is lookup order. Find returns the first match, so a duplicate name or key is
        // shadowed by the earlier entry.
        entries = new List<ResourceEntry>
        {
            GetEntry1(), GetEntry2(), GetEntry3(), GetEntry4(), GetEntry5(), GetEntry6(), GetEntry7(),
            GetEntry8(), GetEntry9(), GetEntry10(), GetEntry11(), GetEntry12(), GetEntry13(), GetEntry14(),
            GetEntry15(), GetEntry16(), GetEntry17(), GetEntry18(), GetEntry19(), GetEntry20(), GetEntry21(),
            GetEntry22(), GetEntry23(), GetEntry24(), GetEntry25(), GetEntry26()
        };
    }

    private static ResourceEntry CreateEntryBody(string name, string key, string text)
    {
        return new ResourceEntry(name, key, text);
    }

    private static string[] GetNamesBody()
    {
        return entries.ConvertAll(entry => entry.GetName()).ToArray();
    }

    private static string GetTitleBody()
    {
        // Throws NullReferenceException when no entry is named "Title".
        return GetEntryByName("Title").GetText();
    }

    private static bool HasEntryBody(string name)
    {
        return GetEntryByName(name) != null;
    }

    private static ResourceEntry GetEntryByNameBody(string name)
    {
        // Returns null when no entry has this name. Caption and GetTitle dereference the result
        // without checking it.
        return entries.Find(entry => entry.GetName() == name);
    }

    private static ResourceEntry GetEntryByKeyBody(string key)
    {
        return entries.Find(entry => entry.GetKey() == key);
    }
}
