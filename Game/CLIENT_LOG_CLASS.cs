// CLIENT_LOG_CLASS: one client log line (user, step, time) that LormevexOrgServer.DoSendClientLog
// posts as JSON to the log server.
public class CLIENT_LOG_CLASS
{
	public string UID = string.Empty;
	public string STEP = string.Empty;
	public string LOGTM = string.Empty;
}
