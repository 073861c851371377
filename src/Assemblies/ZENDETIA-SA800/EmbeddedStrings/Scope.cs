internal sealed class Scope
{
}
