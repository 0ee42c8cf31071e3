using System;

/// <summary>
/// Both arrays stay null until assigned, so check them before iterating.
/// </summary>
public class ResultEventArgs : EventArgs {
    public int requestCode { get; set; }
    public string[] denined { get; set; }      // 거부된 권한
    public string[] granted { get; set; }      // 허가된 권한
}
