/// <summary>
/// Read-only status of a resource update: its URL, a progress value and a message text.
/// </summary>
public interface IUpdateInfo
{
    //  res url
    string url { get; }
    float progress { get; }
    string message { get; }
}
