namespace lormevex
{
	/// <summary>
	/// A start pack or cash product as LormevexOrgServer.parseCashProduct reads it from the
	/// server's "CODE:x;CASH:y;NAME:z;BUY:N;NOTICE:0" text, with the banner images set beside it.
	/// A value type: the Shop's products are written field by field (Shop.startPackA.code = "")
	/// before any is made.
	/// </summary>
	public struct StartPackInfo
	{
		public string code;
		public string cash;
		public string itemName;
		public string buy;
		public bool notice;
		public string slotImgURL;
		public string popupImgURL;
	}
}
