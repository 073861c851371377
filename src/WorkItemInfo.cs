/// <summary>
/// One block of a zone file: its block index and raw bytes.
/// </summary>
internal sealed class WorkItemInfo
{
  private readonly int index;
  private readonly byte[] data;

  public WorkItemInfo(int index, byte[] data)
  {
    this.index = index;
    this.data = data;
  }

  public int GetIndex() { return this.index; }

  public byte[] GetData() { return this.data; }
}
