/*
 * Serializable settings for one target server. The constructor stores the given
 * LormevexOrgServer.SERVER value and uses its enum name as the hidden display name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ServerInfo {
	[HideInInspector] public string name;
	public string URL			= "empty";
	public string gameCode		= "empty";
	public string version		= "0.0";
	public int bundleVer		= 0;
	public bool isSyncBundleVer	= true;
	[HideInInspector] public LormevexOrgServer.SERVER targetServer;
	public ServerInfo(LormevexOrgServer.SERVER s) {
		name = s.ToString();
		targetServer = s;
	}
}
