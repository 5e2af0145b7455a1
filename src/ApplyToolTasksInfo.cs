/// <summary>
/// Pairs a zone name and tool name with an availability flag.
/// </summary>
public struct ApplyToolTasksInfo
{
    public string zoneName;
    public string toolName;
    public bool available;
}
