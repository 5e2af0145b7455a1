/// <summary>
/// Value-returning delegates taking no argument or one, with variance annotations.
/// </summary>
public delegate TResult Func<out TResult>();
public delegate TResult Func<in T, out TResult>(T arg);
