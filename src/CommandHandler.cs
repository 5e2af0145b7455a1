/// <summary>
/// Takes a command's parameter strings and returns a string result.
/// </summary>
public delegate string CommandHandler(string[] commandparams);
