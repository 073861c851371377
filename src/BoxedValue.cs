using System;
using System.Reflection;
using System.Text;
using System.Runtime.CompilerServices;

internal sealed class BoxedValue : ValueBase
{
    private object value;

    public BoxedValue(object value)
    {
        if (value != null && !(value is ValueType))
            throw new ArgumentException();
        this.value = value;
    }

    public object GetValue()
    {
        return this.value;
    }

    public void SetValue(object value)
    {
        if (value != null && !(value is ValueType))
            throw new ArgumentException();
        this.value = value;
    }

    [SpecialName]
    public override object GetBoxedValue()
    {
        return this.GetValue();
    }

    [SpecialName]
    public override void Assign(object value)
    {
        this.SetValue(value);
    }

    [SpecialName]
    public override ValueKind GetValueKind()
    {
        return ValueKind.ValueType;
    }

    public override ValueBase Combine(ValueBase other)
    {
        this.SetTag(other.GetTag());
        switch (other.GetValueKind())
        {
            case ValueKind.ValueType:
                if (this.GetValue() != null)
                {
                    object obj = ((BoxedValue)other).GetValue();
                    Type type = this.GetValue().GetType();
                    if (obj != null && !type.IsPrimitive && !type.IsEnum && type.IsAssignableFrom(obj.GetType()))
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField | BindingFlags.SetField))
                            field.SetValue(this.GetValue(), field.GetValue(obj));
                        break;
                    }
                    this.SetValue(obj);
                    break;
                }
                this.SetValue(((BoxedValue)other).GetValue());
                break;
            case ValueKind.String2:
                this.SetValue(((StringValue2)other).GetValue());
                break;
            default:
                this.SetValue(other.GetBoxedValue());
                break;
        }
        return this;
    }

    public override ValueBase Clone()
    {
        BoxedValue boxedValue = new BoxedValue(this.value);
        boxedValue.SetTag(this.GetTag());
        return boxedValue;
    }
}
