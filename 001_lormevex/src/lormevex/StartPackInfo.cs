namespace lormevex
{
	/// <summary>
	/// A start pack or cash product as LormevexOrgServer.parseCashProduct reads it from the
	/// server's "CODE:x;CASH:y;NAME:z;BUY:N;NOTICE:0" text, with the banner images set beside it.
	/// </summary>
	public class StartPackInfo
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
