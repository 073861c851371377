using System;

/// <summary>
/// Every Combine here replaces the tag and then assigns the other value's boxed form. Conversion
/// therefore goes through Convert, and if it throws, the tag has already changed.
/// </summary>
sealed class BoolValue : ValueBase
{
    bool _value;

    public bool GetValue() { return _value; }

    public void SetValue(bool value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Bool; }

    public override object GetBoxedValue() { return GetValue(); }

    /// <summary>
    /// Any nonzero number gives true, null gives false, and strings must read "True" or "False",
    /// ignoring case.
    /// </summary>
    public override void Assign(object value) { SetValue(Convert.ToBoolean(value)); }

    /// <summary>
    /// The clone copies the value and shares the same tag reference.
    /// </summary>
    public override ValueBase Clone()
    {
        BoolValue copy = new BoolValue();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

/// <summary>
/// This behaves the same as BoolValue and differs only by kind, which Combine switches use to tell
/// them apart.
/// </summary>
sealed class BooleanValue : ValueBase
{
    bool _value;

    public bool GetValue() { return _value; }

    public void SetValue(bool value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Boolean; }

    public override object GetBoxedValue() { return GetValue(); }

    public override void Assign(object value) { SetValue(Convert.ToBoolean(value)); }

    public override ValueBase Clone()
    {
        BooleanValue copy = new BooleanValue();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

sealed class FloatValue : ValueBase
{
    float _value;

    public float GetValue() { return _value; }

    public void SetValue(float value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Float; }

    public override object GetBoxedValue() { return GetValue(); }

    /// <summary>
    /// A double is narrowed to float precision, so 0.1 is stored as the nearest float.
    /// </summary>
    public override void Assign(object value) { SetValue(Convert.ToSingle(value)); }

    public override ValueBase Clone()
    {
        FloatValue copy = new FloatValue();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

/// <summary>
/// This behaves the same as FloatValue and differs only by kind.
/// </summary>
sealed class FloatValue2 : ValueBase
{
    float _value;

    public float GetValue() { return _value; }

    public void SetValue(float value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Float2; }

    public override object GetBoxedValue() { return GetValue(); }

    public override void Assign(object value) { SetValue(Convert.ToSingle(value)); }

    public override ValueBase Clone()
    {
        FloatValue2 copy = new FloatValue2();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

sealed class DoubleValue : ValueBase
{
    double _value;

    public double GetValue() { return _value; }

    public void SetValue(double value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Double; }

    public override object GetBoxedValue() { return GetValue(); }

    public override void Assign(object value) { SetValue(Convert.ToDouble(value)); }

    public override ValueBase Clone()
    {
        DoubleValue copy = new DoubleValue();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

/// <summary>
/// This behaves the same as DoubleValue and differs only by kind.
/// </summary>
sealed class DoubleValue2 : ValueBase
{
    double _value;

    public double GetValue() { return _value; }

    public void SetValue(double value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Double2; }

    public override object GetBoxedValue() { return GetValue(); }

    public override void Assign(object value) { SetValue(Convert.ToDouble(value)); }

    public override ValueBase Clone()
    {
        DoubleValue2 copy = new DoubleValue2();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

/// <summary>
/// This behaves the same as DoubleValue and differs only by kind.
/// </summary>
sealed class DoubleSource : ValueBase
{
    double _value;

    public double GetValue() { return _value; }

    public void SetValue(double value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.DoubleSource; }

    public override object GetBoxedValue() { return GetValue(); }

    public override void Assign(object value) { SetValue(Convert.ToDouble(value)); }

    public override ValueBase Clone()
    {
        DoubleSource copy = new DoubleSource();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

sealed class IntegerItem : ValueBase
{
    int _value;

    public int GetValue() { return _value; }

    public void SetValue(int value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Integer; }

    public override object GetBoxedValue() { return GetValue(); }

    /// <summary>
    /// Float and double values are truncated toward zero rather than rounded by Convert. For
    /// example, double 2.7 gives 2, while decimal 2.7m goes through Convert.ToInt32 and gives 3.
    /// Other out-of-range values throw OverflowException.
    /// </summary>
    public override void Assign(object value) { SetValue(value is float || value is double ? (int)Convert.ToDouble(value) : Convert.ToInt32(value)); }

    public override ValueBase Clone()
    {
        IntegerItem copy = new IntegerItem();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

sealed class LongValue : ValueBase
{
    long _value;

    public long GetValue() { return _value; }

    public void SetValue(long value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.Long; }

    public override object GetBoxedValue() { return GetValue(); }

    /// <summary>
    /// This follows the same rule as IntegerItem: double 2.7 gives 2, while decimal 2.7m gives 3.
    /// </summary>
    public override void Assign(object value) { SetValue(value is float || value is double ? (long)Convert.ToDouble(value) : Convert.ToInt64(value)); }

    public override ValueBase Clone()
    {
        LongValue copy = new LongValue();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

sealed class IntPtrValue : ValueBase
{
    IntPtr _value;

    public IntPtr GetValue() { return _value; }

    public void SetValue(IntPtr value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.IntPtr; }

    public override object GetBoxedValue() { return GetValue(); }

    /// <summary>
    /// Non-IntPtr input goes through Int64. In a 32-bit process, new IntPtr(long) throws
    /// OverflowException outside the 32-bit range.
    /// </summary>
    public override void Assign(object value) { SetValue(value is IntPtr ? (IntPtr)value : new IntPtr(Convert.ToInt64(value))); }

    public override ValueBase Clone()
    {
        IntPtrValue copy = new IntPtrValue();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}

/// <summary>
/// Despite the name, this stores any object unconverted. Clone shares that object reference.
/// </summary>
sealed class StringValue2 : ValueBase
{
    object _value;

    public object GetValue() { return _value; }

    public void SetValue(object value) { _value = value; }

    public override ValueKind GetValueKind() { return ValueKind.String2; }

    public override object GetBoxedValue() { return GetValue(); }

    public override void Assign(object value) { SetValue(value); }

    public override ValueBase Clone()
    {
        StringValue2 copy = new StringValue2();
        copy.SetValue(_value);
        copy.SetTag(GetTag());
        return copy;
    }

    public override ValueBase Combine(ValueBase other)
    {
        SetTag(other.GetTag());
        Assign(other.GetBoxedValue());
        return this;
    }
}
