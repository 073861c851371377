using System.IO;

public static partial class HostBridge
{
    public static string defaultText;

    /// <summary>
    /// Runs once, before any HostBridge member is first used. If the dispatcher throws here, every
    /// later access to HostBridge fails with TypeInitializationException.
    /// </summary>
    static HostBridge()
    {
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "EefU7NK'![", null);
    }

    public static void Warm()
    {
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "]7u9*NK'![", null);
    }

    private static void Setup()
    {
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "07f(CNK'![", null);
    }

    private static void Reset()
    {
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "9Rr(_NK'![", null);
    }

    private static void Cleanup()
    {
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, ".@#jQNK'![", null);
    }

    /// <summary>
    /// The result is cast to string. A null result passes through, and a result of any other type
    /// throws InvalidCastException.
    /// </summary>
    public static string LookupText(string key)
    {
        object[] arguments = new object[] { key };
        return (string)ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "/?+ShNK'![", arguments);
    }

    /// <summary>
    /// The result is unboxed to bool, so a null or non-bool result throws.
    /// </summary>
    public static bool HasKey(string key)
    {
        object[] arguments = new object[] { key };
        return (bool)ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "QDBJ#NK'![", arguments);
    }

    public static bool IsEnabled(string key)
    {
        object[] arguments = new object[] { key };
        return (bool)ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "/u4GeNK'![", arguments);
    }

    public static bool IsAllowed(string key)
    {
        object[] arguments = new object[] { key };
        return (bool)ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "Br?oNNK'![", arguments);
    }

    public static void Notify(string message)
    {
        object[] arguments = new object[] { message };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "m%KB!NK'![", arguments);
    }

    /// <summary>
    /// RunStepBody passes true for required. The path arrives as the first command-line argument or
    /// as "zone.bin".
    /// </summary>
    public static byte[] LoadBytes(string path, bool required)
    {
        object[] arguments = new object[] { path, required };
        return (byte[])ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "J>8'aNK'![", arguments);
    }

    /// <summary>
    /// withData controls whether the block bytes appear in the text. RunStepBody compares two texts
    /// that were both built with true, so both sides of a comparison must use the same flag.
    /// </summary>
    public static string FormatBlock(int index, byte[] data, bool withData)
    {
        object[] arguments = new object[] { index, data, withData };
        return (string)ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "YeQ-XNK'![", arguments);
    }
}
