using System;
using Xunit;

public class ValueTests
{
    /// <summary>
    /// This minimal subclass lets the EmptyValue base rules be tested.
    /// </summary>
    private sealed class NoValue : EmptyValue
    {
        public override ValueKind GetValueKind() { return ValueKind.Empty; }
        public override ValueBase Clone() { return this; }
        public override ValueBase Combine(ValueBase other) { return this; }
    }

    private struct Point
    {
        public int X;
        public int Y;
    }

    [Fact]
    public void CombineConvertsAcrossKindsAndCopiesTheTag()
    {
        IntegerItem wide = new IntegerItem();
        wide.SetValue(258);
        wide.SetTag("block");
        ByteValue narrow = new ByteValue();
        narrow.Combine(wide);
        // 258 is 0x102, so narrowing to a byte keeps the low byte, 2.
        Assert.Equal((byte)2, narrow.GetByte());
        Assert.Equal("block", narrow.GetTag());

        DoubleValue real = new DoubleValue();
        real.SetValue(2.9);
        IntegerItem whole = new IntegerItem();
        whole.Combine(real);
        // 2.9 becomes 2: the conversion truncates and does not round.
        Assert.Equal(2, whole.GetValue());

        StringValue2 text = new StringValue2();
        text.SetValue("42");
        ULongValue unsigned = new ULongValue();
        unsigned.Combine(text);
        // A numeric string is parsed when combined into a number kind.
        Assert.Equal(42UL, unsigned.GetULong());
    }

    [Fact]
    public void NativeUIntTakesAFloatAsFloatValue()
    {
        FloatValue single = new FloatValue();
        single.SetValue(7.9f);
        NativeUIntValue native = new NativeUIntValue();
        native.Combine(single);
        // 7.9f truncates to 7.
        Assert.Equal((nuint)7, native.GetValue());
    }

    [Fact]
    public void ShortValueBoxAnswersThroughTheBaseMembers()
    {
        BooleanValue flag = new BooleanValue();
        flag.SetValue(true);
        flag.SetTag(3);
        // true becomes (short)1, and Clone keeps the tag 3.
        ValueBase box = new ShortValueBox().Combine(flag);
        Assert.Equal((short)1, box.GetBoxedValue());
        Assert.Equal(ValueKind.Short, box.GetValueKind());
        Assert.Equal(3, box.Clone().GetTag());
    }

    [Fact]
    public void AssignTruncatesAndCloneIsIndependent()
    {
        ULongValue value = new ULongValue();
        // Assigning 3.9 keeps 3. Clone makes its own copy, so a later SetULong on the original
        // does not reach it.
        value.Assign(3.9);
        ULongValue copy = (ULongValue)value.Clone();
        value.SetULong(5);
        Assert.Equal(3UL, copy.GetULong());
    }

    [Fact]
    public void StringValueRefusesANumber()
    {
        StringValue text = new StringValue();
        StringValue2 other = new StringValue2();
        other.SetValue("zone");
        Assert.Equal("zone", ((StringValue)text.Combine(other)).GetText());
        Assert.Throws<ArgumentOutOfRangeException>(() => text.Combine(new ByteValue()));
    }

    [Fact]
    public void BoxedValueCopiesFieldsIntoItsOwnBox()
    {
        BoxedValue target = new BoxedValue(new Point { X = 1, Y = 2 });
        object box = target.GetValue();
        // Combine copies into the existing box, so the same box object then holds Y = 6.
        target.Combine(new BoxedValue(new Point { X = 5, Y = 6 }));
        Assert.Same(box, target.GetValue());
        Assert.Equal(6, ((Point)box).Y);

        StringValue2 number = new StringValue2();
        number.SetValue(9);
        Assert.Equal(9, target.Combine(number).GetBoxedValue());
        // A struct is accepted, but a string is refused.
        Assert.Throws<ArgumentException>(() => new BoxedValue("text"));
    }

    [Fact]
    public void ArrayElementReadsAndWritesItsElement()
    {
        int[] blocks = { 10, 20, 30 };
        ArrayElementValue element = new ArrayElementValue();
        element.SetArray(blocks);
        element.SetIndex(1);
        // Assign writes through to the array, so blocks[1] becomes 25.
        element.Assign(25);
        Assert.Equal(25, blocks[1]);
        ArrayElementValue copy = (ArrayElementValue)new ArrayElementValue().Combine(element);
        Assert.Equal(25, copy.GetBoxedValue());
        Assert.True(copy.EqualsValue(element));
        Assert.Throws<ArgumentOutOfRangeException>(() => copy.CopyFrom(new ByteValue()));
    }

    [Fact]
    public void EmptyValueRefusesAValue()
    {
        NoValue empty = new NoValue();
        Assert.True(empty.IsEmpty());
        Assert.False(new ByteValue().IsEmpty());
        // An empty value refuses both setting and reading.
        Assert.Throws<InvalidOperationException>(() => empty.Assign(1));
        Assert.Throws<InvalidOperationException>(() => empty.GetBoxedValue());
    }
}
