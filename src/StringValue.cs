/*
 * StringValue is a ValueBase holding one string plus the tag inherited from ValueBase. Combine
 * accepts only String and String2 sources, and Clone copies the text and tag into a new instance.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class StringValue : ValueBase
{
  private string text;

  public string GetText() { return this.text; }

  public void SetText(string value) { this.text = value; }

  [SpecialName]
  public override object GetBoxedValue() { return this.GetText(); }

  /// <summary>
  /// A non-string argument throws InvalidCastException, while null is accepted and stored.
  /// </summary>
  [SpecialName]
  public override void Assign(object value) { this.SetText((string) value); }

  [SpecialName]
  public override ValueKind GetValueKind() { return ValueKind.String; }

  public override ValueBase Combine(ValueBase valueSource)
  {
    // The tag is taken from the source before the kind check, so it changes even when the kind is
    // rejected.
    this.SetTag(valueSource.GetTag());
    switch (valueSource.GetValueKind())
    {
      case ValueKind.String2:
        // A String2 payload is cast to string, so a non-string payload throws
        // InvalidCastException.
        this.SetText((string) ((StringValue2) valueSource).GetValue());
        break;
      case ValueKind.String:
        this.SetText(((StringValue) valueSource).GetText());
        break;
      default:
        // Numeric and Boolean sources are not converted to text; they throw
        // ArgumentOutOfRangeException.
        throw new ArgumentOutOfRangeException();
    }
    return this;
  }

  /// <summary>
  /// Strings are immutable, so sharing the same reference in the copy keeps it independent of later
  /// SetText calls on the original.
  /// </summary>
  public override ValueBase Clone()
  {
    StringValue copy = new StringValue();
    copy.SetText(this.text);
    copy.SetTag(this.GetTag());
    return copy;
  }
}
