/// <summary>
/// Carries a target character id and its setLock value, which is held as a string.
/// </summary>
public class ToC_LOCK_CHARACTER : ToC_PACKETBASE
{
	public string					targetCharId;
	public string					setLock;
}
