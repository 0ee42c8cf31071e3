/// <summary>
/// Packet that extends ToC_PACKETBASE with payment outcome fields, including a result code and
/// message. Order, failure and gift lists arrive as single strings, not arrays.
/// </summary>
public class ToC_PAYMENT : ToC_PACKETBASE
{
	public string ok_orderIdList;
	public string failedPaymentData;
	public string giftToIdList;
	public string msgText;

	public string transactionResult;
	public string transactionId;

	public int addedGold;
	public string paidInfo;

	public int status; //result code
	public string message; //result message
	public int msgTemplateId;
}
