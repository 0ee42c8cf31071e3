// CyronexGateData: the Cyronex launcher gate's answer (service.json), which
// LormevexOrgServer.serverCheckForCyronexGate hands to onServerCheckForCyronexGate as it is; no
// caller reads a field of it.
public class CyronexGateData
{
}
