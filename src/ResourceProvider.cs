using System.IO;

internal static class ResourceProvider
{
    private static readonly CallDispatcher engine = new CallDispatcher();
    /// <summary>
    /// One stream is opened once and shared by every call. It is null if no resource has this exact
    /// name.
    /// </summary>
    private static readonly Stream stream = typeof(ResourceProvider).Assembly.GetManifestResourceStream("MethodTable.tsv");

    public static CallDispatcher GetEngine()
    {
        return engine;
    }

    public static Stream GetResourceStream()
    {
        return stream;
    }
}
