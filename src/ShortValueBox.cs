using System;

internal sealed class ShortValueBox : ValueBase
{
    private short value;

    public short Value()
    {
        return value;
    }

    public void Value(short newValue)
    {
        value = newValue;
    }

    public override object GetBoxedValue()
    {
        return Value();
    }

    /// <summary>
    /// Integer casts here are unchecked by default and wrap. For example, int 40000 becomes -25536.
    /// Float and double casts drop the fraction, so 3.9 becomes 3. The Convert fallback rounds
    /// instead and throws OverflowException when out of range.
    /// </summary>
    public override void Assign(object source)
    {
        if (source is int)
        {
            Value((short)(int)source);
            return;
        }
        if (source is long)
        {
            Value((short)(long)source);
            return;
        }
        if (source is ushort)
        {
            Value((short)(ushort)source);
            return;
        }
        if (source is uint)
        {
            Value((short)(uint)source);
            return;
        }
        if (source is ulong)
        {
            Value((short)(ulong)source);
            return;
        }
        if (source is float)
        {
            Value((short)(float)source);
            return;
        }
        if (source is double)
        {
            Value((short)(double)source);
            return;
        }
        Value(Convert.ToInt16(source));
    }

    /// <summary>
    /// The copy shares the same tag reference; only the short value is independent.
    /// </summary>
    public override ValueBase Clone()
    {
        ShortValueBox copy = new ShortValueBox();
        copy.Value(value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueKind GetValueKind()
    {
        return ValueKind.Short;
    }

    /// <summary>
    /// The tag is overwritten before the kind check, so a call that throws for an unknown kind
    /// still changes the tag.
    /// </summary>
    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        switch (other.GetValueKind())
        {
            case ValueKind.Bool:
                // A bool becomes 1 for true and 0 for false.
                Value((short)Convert.ToByte(((BoolValue)other).GetValue()));
                break;
            case ValueKind.Byte:
                Value((short)((ByteValue)other).GetByte());
                break;
            case ValueKind.Float:
                Value((short)((FloatValue)other).GetValue());
                break;
            case ValueKind.Short:
                Value(((ShortValueBox)other).Value());
                break;
            case ValueKind.Integer:
                Value((short)((IntegerItem)other).GetValue());
                break;
            case ValueKind.Long:
                Value((short)((LongValue)other).GetValue());
                break;
            case ValueKind.Boolean:
                Value(Convert.ToInt16(((BooleanValue)other).GetValue()));
                break;
            case ValueKind.DoubleSource:
                Value((short)((DoubleSource)other).GetValue());
                break;
            case ValueKind.Double2:
                Value((short)((DoubleValue2)other).GetValue());
                break;
            case ValueKind.ULong:
                Value((short)((ULongValue)other).GetULong());
                break;
            case ValueKind.Double:
                Value((short)((DoubleValue)other).GetValue());
                break;
            case ValueKind.Float2:
                Value((short)((FloatValue2)other).GetValue());
                break;
            case ValueKind.IntPtr:
                // The value is narrowed to int first, then to short.
                Value((short)(int)(IntPtr)((IntPtrValue)other).GetValue());
                break;
            case ValueKind.String2:
                // A string is parsed and throws FormatException if it is not numeric; null gives
                // 0.
                Value(Convert.ToInt16(((StringValue2)other).GetValue()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
