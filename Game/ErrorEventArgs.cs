/// <summary>
/// Adds a message string to the request code and permission it inherits from CheckEventArgs, so a
/// handler can be given all three together.
/// </summary>
public class ErrorEventArgs : CheckEventArgs
{
    public string message { get; set; }
}
