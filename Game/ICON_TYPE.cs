/// <summary>
/// The corner icon a Tag shows on a shop entry; NONE hides it.
/// </summary>
public enum ICON_TYPE
{
	NONE,
	EVENT,
	SALE,
	NEW
}
