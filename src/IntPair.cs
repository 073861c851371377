internal sealed class IntPair : Provider
{
    private int first;
    private int second;

    public int First()
    {
        return first;
    }

    public void First(int value)
    {
        first = value;
    }

    public int Second()
    {
        return second;
    }

    public void Second(int value)
    {
        second = value;
    }

    /// <summary>
    /// Reports the record kind; the values are read and set through method pairs, not properties.
    /// </summary>
    public override RecordKind Create()
    {
        return RecordKind.IntPair;
    }
}
