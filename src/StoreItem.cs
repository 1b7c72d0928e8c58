/// <summary>
/// A store entry: opened is 1 when owned, and texture is the Resources path its picture is loaded
/// from.
/// </summary>
public class StoreItem
{
	public int opened;
	public string texture;
}
