/// <summary>
/// OPTS and NEED string pair, reused by the stage, team battle and myOpts fields.
/// </summary>
public class P_StageOpts
{
	public string OPTS;
	public string NEED;
}
