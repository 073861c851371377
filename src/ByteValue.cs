using System;

sealed class ByteValue : ValueBase
{
    byte _Value;

    public byte GetByte()
    {
        return _Value;
    }

    public void SetByte(byte value)
    {
        _Value = value;
    }

    /// <summary>
    /// Copies both value and tag, so the copy can be combined without altering this instance.
    /// </summary>
    public override ValueBase Clone()
    {
        ByteValue copy = new ByteValue();
        copy.SetByte(_Value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override object GetBoxedValue()
    {
        return GetByte();
    }

    /// <summary>
    /// Numeric inputs are cast. In an unchecked context an integer keeps only its low 8 bits, so
    /// int 300 becomes 44, and an out-of-range float or double gives an unspecified result. Any
    /// other type goes through Convert.ToByte, which throws OverflowException rather than wrapping.
    /// </summary>
    public override void Assign(object value)
    {
        if (value is short)
            SetByte((byte)(short)value);
        else if (value is int)
            SetByte((byte)(int)value);
        else if (value is long)
            SetByte((byte)(long)value);
        else if (value is ushort)
            SetByte((byte)(ushort)value);
        else if (value is uint)
            SetByte((byte)(uint)value);
        else if (value is ulong)
            SetByte((byte)(ulong)value);
        else if (value is float)
            SetByte((byte)(float)value);
        else if (value is double)
            SetByte((byte)(double)value);
        else
            SetByte(Convert.ToByte(value));
    }

    public override ValueKind GetValueKind()
    {
        return ValueKind.Byte;
    }

    /// <summary>
    /// Overwrites this instance from other and returns this, not a new object.
    /// </summary>
    public override ValueBase Combine(ValueBase other)
    {
        // The tag is taken before the kind check, so it has already changed when an unsupported
        // kind throws.
        SetTag(other.GetTag());
        switch (other.GetValueKind())
        {
            case ValueKind.Bool:
                SetByte(Convert.ToByte(((BoolValue)other).GetValue()));
                break;
            case ValueKind.Byte:
                SetByte(((ByteValue)other).GetByte());
                break;
            case ValueKind.Short:
                SetByte((byte)((ShortValueBox)other).Value());
                break;
            case ValueKind.Integer:
                SetByte((byte)((IntegerItem)other).GetValue());
                break;
            case ValueKind.Long:
                SetByte((byte)((LongValue)other).GetValue());
                break;
            case ValueKind.Float:
                SetByte((byte)((FloatValue)other).GetValue());
                break;
            case ValueKind.Boolean:
                SetByte(Convert.ToByte(((BooleanValue)other).GetValue()));
                break;
            case ValueKind.Double:
                SetByte((byte)((DoubleValue)other).GetValue());
                break;
            case ValueKind.Float2:
                SetByte((byte)((FloatValue2)other).GetValue());
                break;
            case ValueKind.IntPtr:
                // The value is narrowed to int first and then to byte, so only its low 8 bits
                // survive.
                SetByte((byte)(int)((IntPtrValue)other).GetValue());
                break;
            case ValueKind.NativeUInt:
                SetByte((byte)(uint)((NativeUIntValue)other).GetValue());
                break;
            case ValueKind.DoubleSource:
                SetByte((byte)((DoubleSource)other).GetValue());
                break;
            case ValueKind.Double2:
                SetByte((byte)((DoubleValue2)other).GetValue());
                break;
            case ValueKind.ULong:
                SetByte((byte)((ULongValue)other).GetULong());
                break;
            case ValueKind.String2:
                SetByte(Convert.ToByte(((StringValue2)other).GetValue()));
                break;
            // These kinds have no byte conversion and are rejected together with unknown kinds.
            case ValueKind.Invalid:
            case ValueKind.String:
            case ValueKind.CharArray:
            case ValueKind.ByteArray:
            case ValueKind.BitArrayUInt8:
            case ValueKind.Record:
            case ValueKind.Array:
            case ValueKind.Empty:
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
