/// <summary>
/// Check To Client
/// </summary>
public class ToC_CHECK
{
    /// <summary>
    /// Stands apart from ToC_PACKETBASE like ToC_ERROR, so it has only these three fields.
    /// </summary>
    public int MODE; //서버 통신 Mode
    public string MSG; //경고 메세지
    public string URL; //상점주소
}
