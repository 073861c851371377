/// <summary>
/// Tests cast the form's int resultCode to this, so member order matters.
/// </summary>
internal enum WorkResult
{
  Done,
  Failed,
  Cancelled
}
