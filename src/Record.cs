/// <summary>
/// The name is fixed at construction, and only the value can be replaced.
/// </summary>
sealed class Record
{
    readonly string _name;
    string _value;

    public Record(string name, string value)
    {
        this._name = name;
        this._value = value;
    }

    public string GetName()
    {
        return this._name;
    }

    public string GetValue()
    {
        return this._value;
    }

    public void SetValue(string value)
    {
        this._value = value;
    }
}
