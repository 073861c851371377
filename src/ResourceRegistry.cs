using System.Collections.Generic;
using System.IO;

internal static partial class ResourceRegistry
{
    private static List<ResourceEntry> entries;

    /// <summary>
    /// The static constructor runs once, before the first member access. If Run throws, the type is
    /// unusable and every later access throws TypeInitializationException.
    /// </summary>
    static ResourceRegistry()
    {
        CallDispatcher engine = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        engine.Run(stream, "/E_tQNK'![", null);
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so any change a caller makes is seen by every
    /// caller.
    /// </summary>
    internal static List<ResourceEntry> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// The CreateEntry methods pack name, key and text in that fixed order. The engine receives
    /// them positionally, so reordering changes the meaning. A null result passes the cast; a
    /// result of another type throws InvalidCastException.
    /// </summary>
    private static ResourceEntry CreateEntry1(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "@ciW1NK'![", args);
    }

    /// <summary>
    /// Each GetEntry call fetches a fresh engine and stream and caches nothing, so repeated calls
    /// repeat the work.
    /// </summary>
    private static ResourceEntry GetEntry1()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "]CLoANK'![", null);
    }

    private static ResourceEntry GetEntry2()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "\"nIV5NK'![", null);
    }

    private static ResourceEntry GetEntry3()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "=7V<2NK'![", null);
    }

    private static ResourceEntry GetEntry4()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "TacsANK'![", null);
    }

    private static ResourceEntry GetEntry5()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "o*pY>NK'![", null);
    }

    private static ResourceEntry CreateEntry2(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "jku)YNK'![", args);
    }

    private static ResourceEntry GetEntry6()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "_%2KcNK'![", null);
    }

    private static ResourceEntry GetEntry7()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "'+^%_NK'![", null);
    }

    private static ResourceEntry GetEntry8()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "I1M9tNK'![", null);
    }

    private static ResourceEntry GetEntry9()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "h$K%$NK'![", null);
    }

    private static ResourceEntry CreateEntry3(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "1?+7RNK'![", args);
    }

    private static ResourceEntry CreateEntry4(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "%K)0GNK'![", args);
    }

    private static ResourceEntry GetEntry10()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "BaBZYNK'![", null);
    }

    private static ResourceEntry GetEntry11()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "ZjVhRNK'![", null);
    }

    private static ResourceEntry GetEntry12()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "!t1'KNK'![", null);
    }

    private static ResourceEntry CreateEntry5(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "]`*kNNK'![", args);
    }

    private static ResourceEntry CreateEntry6(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "_t]1ONK'![", args);
    }

    private static ResourceEntry GetEntry13()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "D@;DaNK'![", null);
    }

    private static ResourceEntry GetEntry14()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "[0hkRNK'![", null);
    }

    private static ResourceEntry GetEntry15()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "64/[4NK'![", null);
    }

    private static ResourceEntry CreateEntry7(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "\"T+.=NK'![", args);
    }

    private static ResourceEntry CreateEntry8(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "a7YCPNK'![", args);
    }

    private static ResourceEntry GetEntry16()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "/Hh#nNK'![", null);
    }

    private static ResourceEntry GetEntry17()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "GQ`tdNK'![", null);
    }

    private static ResourceEntry GetEntry18()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "`s7QaNK'![", null);
    }

    private static ResourceEntry GetEntry19()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "&dOAVNK'![", null);
    }

    private static ResourceEntry GetEntry20()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "GmB:hNK'![", null);
    }

    private static ResourceEntry CreateEntry9(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "KD1=cNK'![", args);
    }

    private static ResourceEntry GetEntry21()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "`!20]NK'![", null);
    }

    private static ResourceEntry GetEntry22()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "JcUgkNK'![", null);
    }

    private static ResourceEntry CreateEntry10(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "48+VoNK'![", args);
    }

    private static ResourceEntry CreateEntry11(string name, string key, string text)
    {
        object[] args = new object[] { name, key, text };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "qs]Q*NK'![", args);
    }

    private static ResourceEntry GetEntry23()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "\\H@eONK'![", null);
    }

    private static ResourceEntry GetEntry24()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "\"9XUDNK'![", null);
    }

    private static ResourceEntry GetEntry25()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), ";Zhu>NK'![", null);
    }

    private static ResourceEntry GetEntry26()
    {
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "^&j7SNK'![", null);
    }

    /// <summary>
    /// The cast throws InvalidCastException unless Invoke returns a string array or null.
    /// </summary>
    public static string[] GetNames()
    {
        return (string[])ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "\"TjXDNK'![", null);
    }

    public static string GetTitle()
    {
        return (string)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "'HE'mNK'![", null);
    }

    /// <summary>
    /// Unboxing to bool throws NullReferenceException if Invoke returns null.
    /// </summary>
    public static bool HasEntry(string name)
    {
        object[] args = new object[] { name };
        return (bool)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "1EVR:NK'![", args);
    }

    /// <summary>
    /// This looks an entry up by name; SettingsForm2 uses it for the button and window titles.
    /// </summary>
    public static ResourceEntry GetEntryByName(string name)
    {
        object[] args = new object[] { name };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), ".3=G/NK'![", args);
    }

    /// <summary>
    /// This looks an entry up by key; SettingsForm2 uses it for the row labels, with the keys taken
    /// from lookupTable.
    /// </summary>
    public static ResourceEntry GetEntryByKey(string key)
    {
        object[] args = new object[] { key };
        return (ResourceEntry)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "7i@8HNK'![", args);
    }
}
