/// <summary>
/// Has a single member, and Create returns a kind rather than an instance.
/// </summary>
internal enum RecordKind
{
    IntPair
}

internal abstract class Provider
{
    public abstract RecordKind Create();
}
