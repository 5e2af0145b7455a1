/// <summary>
/// Holds an object name plus a ready-state name and boolean value.
/// </summary>
public struct MiniQuestsInfo
{
    public string objectName;
    public string readyStateName;
    public bool readyStateValue;
}
