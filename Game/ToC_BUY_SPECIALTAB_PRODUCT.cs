/// <summary>
/// Carries only an integer result, beyond whatever ToC_PACKETBASE supplies.
/// </summary>
public class ToC_BUY_SPECIALTAB_PRODUCT : ToC_PACKETBASE
{
	public int			result;
}
