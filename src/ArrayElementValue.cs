using System;
using System.Runtime.CompilerServices;

internal sealed class ArrayElementValue : EquatableBase
{
  private Array array;
  private long index;

  public Array GetArray() { return this.array; }

  public void SetArray(Array value) { this.array = value; }

  public long GetIndex() { return this.index; }

  public void SetIndex(long value) { this.index = value; }

  [SpecialName]
  public override object GetElement() { return this.GetArray().GetValue(this.index); }

  [SpecialName]
  public override void SetElement(object value) { this.GetArray().SetValue(value, this.index); }

  [SpecialName]
  public override ValueKind GetValueKind() { return ValueKind.ArrayElement; }

  public override ValueBase CopyFrom(ValueBase valueSource)
  {
    this.SetTag(valueSource.GetTag());
    if (valueSource.GetValueKind() != ValueKind.ArrayElement)
      throw new ArgumentOutOfRangeException();
    ArrayElementValue source = (ArrayElementValue) valueSource;
    this.SetArray(source.GetArray());
    this.SetIndex(source.GetIndex());
    this.SetReference(source.GetReference());
    return this;
  }

  public override ValueBase Clone()
  {
    ArrayElementValue copy = new ArrayElementValue();
    copy.SetArray(this.array);
    copy.SetIndex(this.index);
    copy.SetReference(this.GetReference());
    copy.SetTag(this.GetTag());
    return copy;
  }

  public override bool EqualsValue(EquatableBase valueSource)
  {
    return this.GetIndex() == ((ArrayElementValue) valueSource).GetIndex() && this.GetArray() == ((ArrayElementValue) valueSource).GetArray();
  }
}
