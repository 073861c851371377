/// <summary>
/// Has no members, so instances differ only by reference identity.
/// </summary>
internal sealed class Scope
{
}
