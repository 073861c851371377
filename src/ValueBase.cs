/// <summary>
/// Combine implementations switch on these kinds. ShortValueBox accepts only the numeric, boolean,
/// IntPtr and String2 kinds, and throws for the rest.
/// </summary>
enum ValueKind
{
    Invalid,
    Bool,
    Boolean,
    Byte,
    Short,
    Integer,
    Long,
    ULong,
    Float,
    Float2,
    Double,
    Double2,
    DoubleSource,
    IntPtr,
    NativeUInt,
    String,
    String2,
    CharArray,
    ByteArray,
    BitArrayUInt8,
    Record,
    Array,
    ArrayElement,
    ValueType,
    Empty
}

/// <summary>
/// The tag is an opaque object that Clone and Combine carry across by reference.
/// </summary>
abstract class ValueBase
{
    object _tag;

    public object GetTag()
    {
        return _tag;
    }

    public void SetTag(object value)
    {
        _tag = value;
    }

    public abstract object GetBoxedValue();

    public abstract void Assign(object value);

    public abstract ValueKind GetValueKind();

    public abstract ValueBase Clone();

    public abstract ValueBase Combine(ValueBase other);

    public virtual bool IsEmpty()
    {
        return false;
    }
}

abstract class EquatableBase : ValueBase
{
    object _reference;

    public object GetReference()
    {
        return _reference;
    }

    public void SetReference(object value)
    {
        _reference = value;
    }

    public abstract object GetElement();

    public abstract void SetElement(object value);

    public abstract ValueBase CopyFrom(ValueBase other);

    public abstract bool EqualsValue(EquatableBase other);

    public override object GetBoxedValue()
    {
        return GetElement();
    }

    public override void Assign(object value)
    {
        SetElement(value);
    }

    /// <summary>
    /// Unlike the other Combine overrides, this one does not set the tag itself; it relies entirely
    /// on CopyFrom.
    /// </summary>
    public override ValueBase Combine(ValueBase other)
    {
        return CopyFrom(other);
    }
}
