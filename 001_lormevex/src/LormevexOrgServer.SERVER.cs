// LormevexOrgServer.SERVER: the server targets that ServerInfo, ResourceManager, SceneManager and
// the debug checks in the run name (LormevexOrgServer._targetServer, ServerInfo(SERVER)).
public partial class LormevexOrgServer
{
	public enum SERVER
	{
		ALPHA,
		BETA,
		DEV,
		LIVE,
		REAL,
		Real,
		STAGE,
		TEST
	}
}
