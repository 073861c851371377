using System;

internal static partial class EmbeddedStrings
{
    [Flags]
    private enum CallerOrigin
    {
        RuntimeHandle = 1,
        OwnAssembly = 2,
        ForeignAssembly = 4,
        Unknown = 8
    }
}
