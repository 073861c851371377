using System;

sealed class ULongValue : ValueBase
{
    private ulong _value;

    public ulong GetULong()
    {
        return this._value;
    }

    public void SetULong(ulong value)
    {
        this._value = value;
    }

    public override ValueKind GetValueKind()
    {
        return ValueKind.ULong;
    }

    public override object GetBoxedValue()
    {
        return this.GetULong();
    }

    /// <summary>
    /// Signed inputs are cast, so negatives wrap: int -1 becomes 18446744073709551615. A negative
    /// or out-of-range float or double gives an unspecified result in an unchecked context. Any
    /// other type uses Convert.ToUInt64, which throws OverflowException on negatives.
    /// </summary>
    public override void Assign(object value)
    {
        if (value is short)
            this.SetULong((ulong)(short)value);
        else if (value is int)
            this.SetULong((ulong)(int)value);
        else if (value is long)
            this.SetULong((ulong)(long)value);
        else if (value is float)
            this.SetULong((ulong)(float)value);
        else if (value is double)
            this.SetULong((ulong)(double)value);
        else
            this.SetULong(Convert.ToUInt64(value));
    }

    public override ValueBase Clone()
    {
        ULongValue copy = new ULongValue();
        copy.SetULong(this._value);
        copy.SetTag(this.GetTag());
        return copy;
    }

    /// <summary>
    /// Mutates and returns this rather than a new object.
    /// </summary>
    public override ValueBase Combine(ValueBase other)
    {
        // The tag is copied before the kind check, so it changes even when an unsupported kind
        // throws.
        this.SetTag(other.GetTag());
        switch (other.GetValueKind())
        {
            case ValueKind.Bool:
                this.SetULong(Convert.ToByte(((BoolValue)other).GetValue()));
                break;
            case ValueKind.Byte:
                this.SetULong(((ByteValue)other).GetByte());
                break;
            case ValueKind.Short:
                this.SetULong((ulong)((ShortValueBox)other).Value());
                break;
            case ValueKind.Integer:
                this.SetULong((ulong)((IntegerItem)other).GetValue());
                break;
            case ValueKind.Float:
                this.SetULong((ulong)((FloatValue)other).GetValue());
                break;
            case ValueKind.DoubleSource:
                this.SetULong((ulong)((DoubleSource)other).GetValue());
                break;
            case ValueKind.Double2:
                this.SetULong((ulong)((DoubleValue2)other).GetValue());
                break;
            case ValueKind.Long:
                this.SetULong((ulong)((LongValue)other).GetValue());
                break;
            case ValueKind.ULong:
                this.SetULong(((ULongValue)other).GetULong());
                break;
            case ValueKind.Boolean:
                this.SetULong(Convert.ToUInt64(((BooleanValue)other).GetValue()));
                break;
            case ValueKind.String2:
                this.SetULong(Convert.ToUInt64(((StringValue2)other).GetValue()));
                break;
            case ValueKind.IntPtr:
                // Going through long keeps the sign, so a negative pointer value wraps to a large
                // ulong.
                this.SetULong((ulong)(long)((IntPtrValue)other).GetValue());
                break;
            case ValueKind.NativeUInt:
                this.SetULong((ulong)((NativeUIntValue)other).GetValue());
                break;
            case ValueKind.Float2:
                this.SetULong((ulong)((FloatValue2)other).GetValue());
                break;
            case ValueKind.Double:
                this.SetULong((ulong)((DoubleValue)other).GetValue());
                break;
            // Kinds without a case, such as String, arrays and records, are rejected here.
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
