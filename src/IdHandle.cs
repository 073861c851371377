/*
 * Pairs an integer identifier with its owning Scope and compares handles by identifier alone, so
 * handles sharing an id are equal even under different owners.
 */
using System.Runtime.CompilerServices;

internal sealed class IdHandle
{
    private readonly Scope owner;
    private int id;

    public IdHandle(int id, Scope parent)
    {
        this.id = id;
        this.owner = parent;
    }

    public Scope GetOwner()
    {
        return this.owner;
    }

    public int GetIdentifier()
    {
        return this.id;
    }

    public void SetIdentifier(int id)
    {
        this.id = id;
    }

    /// <summary>
    /// Null and non-IdHandle objects compare unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is IdHandle)
            return this.MatchesId((IdHandle) obj);
        return false;
    }

    /// <summary>
    /// item must be non-null, and owners are ignored.
    /// </summary>
    public bool MatchesId(IdHandle item)
    {
        return item.id == this.id;
    }

    public static bool operator ==(IdHandle item1, IdHandle item2)
    {
        // Object casts force reference comparison, avoiding recursion into this operator; two
        // nulls are equal, one null is not.
        if ((object) item1 == null || (object) item2 == null)
            return (object) item1 == (object) item2;
        return item1.MatchesId(item2);
    }

    public static bool operator !=(IdHandle item1, IdHandle item2)
    {
        return !(item1 == item2);
    }

    /// <summary>
    /// Hashes the id to match Equals; SetIdentifier changes both results.
    /// </summary>
    public override int GetHashCode()
    {
        return this.id.GetHashCode();
    }

    public override string ToString()
    {
        return this.id.ToString();
    }
}
