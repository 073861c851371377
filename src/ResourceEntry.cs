/// <summary>
/// Immutable. ResourceRegistry finds entries by name or key, and the first match wins.
/// </summary>
internal sealed class ResourceEntry
{
    private readonly string name;
    private readonly string key;
    private readonly string text;

    public ResourceEntry(string name, string key, string text)
    {
        this.name = name;
        this.key = key;
        this.text = text;
    }

    public string GetName()
    {
        return name;
    }

    public string GetKey()
    {
        return key;
    }

    public string GetText()
    {
        return text;
    }
}
