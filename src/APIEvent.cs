/// <summary>
/// Called with the body of the server's answer.
/// </summary>
public delegate void APIEvent (string responseText);
