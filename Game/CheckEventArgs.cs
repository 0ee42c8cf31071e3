/*
 * Event data that carries an integer request code and a permission string to handlers taking an
 * EventArgs-derived argument.
 */
using System;

public class CheckEventArgs : EventArgs {
    public int requestCode { get; set; }
    public string permission { get; set; }
}
