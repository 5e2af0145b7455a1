// Stand-in for UnityEngine.Debug: log messages go to standard output (warnings and errors marked) and to the
// callback registered with Application.RegisterLogCallback, with a stack trace.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public static class Debug
	{
		static bool s_inCallback;

		public static void Log(object message)
		{
			Write(LogType.Log, message, null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message, null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message, null);
		}

		public static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace);
		}

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			switch (type)
			{
				case LogType.Log:
					System.Console.WriteLine(text);
					break;
				case LogType.Exception:
					System.Console.WriteLine(text);
					System.Console.WriteLine(stackTrace);
					break;
				default:
					System.Console.WriteLine(type + ": " + text);
					break;
			}
			Application.LogCallback callback = Application.s_logCallback;
			if (callback != null && !s_inCallback)
			{
				s_inCallback = true;
				try
				{
					callback(text, stackTrace ?? new StackTrace(2, false).ToString(), type);
				}
				catch (Exception e)
				{
					System.Console.WriteLine("Exception in log callback: " + e);
				}
				finally
				{
					s_inCallback = false;
				}
			}
		}
	}
}
