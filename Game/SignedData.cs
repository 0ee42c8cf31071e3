// SignedData: the store's signed purchase data (the JSON receipt PandoraManager passes on with its
// signature), of which LormevexOrgServer.itemServerAuth reads the product bought.
public class SignedData
{
	public string productId = string.Empty;
}
