using System.IO;

internal sealed partial class EncryptedStrings
{
    public static string[][] lookupTable;

    static EncryptedStrings()
    {
        CallDispatcher engine = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        engine.Run(stream, "$K[;/NK'![", null);
    }

    public static bool AreSettingsComplete()
    {
        return (bool)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "o]D0pNK'![", null);
    }

    private static int[] Lookup(string text)
    {
        object[] args = new object[] { text };
        return (int[])ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "p#D'nNK'![", args);
    }

    private static string Resolve(string name)
    {
        object[] args = new object[] { name };
        return (string)ResourceProvider.GetEngine().Invoke(ResourceProvider.GetResourceStream(), "`r1pYNK'![", args);
    }
}
