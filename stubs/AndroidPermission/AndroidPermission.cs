// Stand-in for the Android runtime-permission plug-in (AndroidPermission with the
// CheckEventArgs/ErrorEventArgs/ResultEventArgs of Game/): every permission counts as
// granted, and each check or request answers through its callback as the plug-in does. It is
// compiled into the game's assembly, since its callbacks carry those game-side argument types.
using System;

public class AndroidPermission
{
	public Action<CheckEventArgs> OnCheckExplainAction;
	public Action<CheckEventArgs> OnCheckNonExplainAction;
	public Action<CheckEventArgs> OnCheckAlreadyAction;
	public Action<ErrorEventArgs> OnCheckFailedAction;
	public Action<ResultEventArgs> OnResultAction;

	public void Init()
	{
	}

	public void CheckPermission(string permission, int requestCode)
	{
		if (OnCheckAlreadyAction != null)
			OnCheckAlreadyAction(new CheckEventArgs { permission = permission, requestCode = requestCode });
	}

	/// <summary>The permissions of the list that are not granted: none.</summary>
	public string[] DeninedPermissions(string[] permissions)
	{
		return new string[0];
	}

	public void RequestPermissions(string[] permissions, int requestCode)
	{
		if (OnResultAction != null)
			OnResultAction(new ResultEventArgs { requestCode = requestCode, denined = new string[0], granted = permissions });
	}

	public void RequestPermission(string permission, int requestCode)
	{
		RequestPermissions(new[] { permission }, requestCode);
	}
}
