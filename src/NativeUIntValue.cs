/*
 * NativeUIntValue is a ValueBase holding one nuint alongside the tag inherited from ValueBase.
 * Clone copies both value and tag into a new instance. Combine takes the other value's tag and
 * converts that value's payload according to its ValueKind.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class NativeUIntValue : ValueBase
{
  private nuint nativeValue;

  public nuint GetValue() { return this.nativeValue; }

  public void SetValue(nuint value) { this.nativeValue = value; }

  /// <summary>
  /// The copy is a separate instance, so later SetValue calls on either side do not affect the
  /// other.
  /// </summary>
  public override ValueBase Clone()
  {
    NativeUIntValue copy = new NativeUIntValue();
    copy.SetValue(this.nativeValue);
    copy.SetTag(this.GetTag());
    return copy;
  }

  [SpecialName]
  public override object GetBoxedValue() { return this.GetValue(); }

  /// <summary>
  /// Unboxing needs an exact boxed nuint; a boxed int or ulong throws InvalidCastException.
  /// </summary>
  [SpecialName]
  public override void Assign(object value) { this.SetValue((nuint) value); }

  [SpecialName]
  public override ValueKind GetValueKind() { return ValueKind.NativeUInt; }

  /// <summary>
  /// Mutates this instance in place and returns it.
  /// </summary>
  public override ValueBase Combine(ValueBase valueSource)
  {
    // The tag is replaced before the kind is checked, so an unsupported source still overwrites
    // the tag before the exception is thrown.
    this.SetTag(valueSource.GetTag());
    switch (valueSource.GetValueKind())
    {
      case ValueKind.Double:
        // The double-to-ulong step drops the fraction (3.9 becomes 3). Converting the ulong to
        // UIntPtr throws OverflowException in a 32-bit process when it exceeds 32 bits; the same
        // applies to the other ulong paths.
        this.SetValue((UIntPtr) (ulong) ((DoubleValue) valueSource).GetValue());
        break;
      case ValueKind.Float:
        this.SetValue((UIntPtr) (ulong) ((FloatValue) valueSource).GetValue());
        break;
      case ValueKind.Byte:
        // A byte widens through uint without loss, so 200 stays 200.
        this.SetValue((UIntPtr) (uint) ((ByteValue) valueSource).GetByte());
        break;
      case ValueKind.Integer:
        this.SetValue((UIntPtr) (ulong) ((IntegerItem) valueSource).GetValue());
        break;
      case ValueKind.Long:
        this.SetValue((UIntPtr) (ulong) ((LongValue) valueSource).GetValue());
        break;
      case ValueKind.DoubleSource:
        this.SetValue((UIntPtr) (uint) ((DoubleSource) valueSource).GetValue());
        break;
      case ValueKind.Double2:
        this.SetValue((UIntPtr) ((DoubleValue2) valueSource).GetValue());
        break;
      case ValueKind.ULong:
        this.SetValue((UIntPtr) ((ULongValue) valueSource).GetULong());
        break;
      case ValueKind.NativeUInt:
        // Same kind copies the payload directly with no conversion.
        this.SetValue(((NativeUIntValue) valueSource).GetValue());
        break;
      case ValueKind.String2:
        this.SetValue((nuint) ((StringValue2) valueSource).GetValue());
        break;
      case ValueKind.Boolean:
        // Convert.ToUInt64 maps true to 1 and false to 0.
        this.SetValue(new UIntPtr(Convert.ToUInt64(((BooleanValue) valueSource).GetValue())));
        break;
      default:
        // Every kind not listed, including String, ends here.
        throw new ArgumentOutOfRangeException();
    }
    return this;
  }
}
