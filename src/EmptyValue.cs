using System;

/// <summary>
/// Holds no value: reads and writes throw, and IsEmpty reports true.
/// </summary>
abstract class EmptyValue : ValueBase
{
    public override object GetBoxedValue()
    {
        throw new InvalidOperationException();
    }

    public override void Assign(object value)
    {
        throw new InvalidOperationException();
    }

    public override bool IsEmpty()
    {
        return true;
    }
}
