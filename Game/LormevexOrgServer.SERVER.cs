// LormevexOrgServer.SERVER: the server targets that ServerInfo, ResourceManager, SceneManager and
// the debug checks in the run name (LormevexOrgServer._targetServer, ServerInfo(SERVER)). The real
// server is named REAL (ResourceManager) and Real (SceneManager): one value under both names.
public partial class LormevexOrgServer
{
	public enum SERVER
	{
		ALPHA,
		BETA,
		DEV,
		LIVE,
		REAL,
		Real = REAL,
		STAGE,
		TEST
	}
}
