/// <summary>
/// Toc ERROR
/// </summary>
public class ToC_ERROR
{
    /// <summary>
    /// Not derived from ToC_PACKETBASE, so none of the base reply fields apply.
    /// </summary>
    public string errAct;
    public string errMsg;

    public string cmd;
}
