/// <summary>
/// Void callback delegates, one without arguments and one with two.
/// </summary>
public delegate void Action();
public delegate void Action<in T1, in T2>(T1 arg1, T2 arg2);
