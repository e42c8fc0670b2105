/*
 * Code that names Debug without qualification binds to this class rather than UnityEngine.Debug,
 * because a type declared in the global namespace takes precedence over one imported by a using
 * directive. The two properties always forward to Unity. Every method is conditional on
 * ENABLE_LOG, so logging can be compiled out of calling code while call sites stay unchanged.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class Debug
{
	/// <summary>
	/// Properties cannot be conditional, so reading or setting this always reaches Unity, whether
	/// or not ENABLE_LOG is defined.
	/// </summary>
	public static bool developerConsoleVisible
	{
		get
		{
			return UnityEngine.Debug.developerConsoleVisible;
		}
		set
		{
			UnityEngine.Debug.developerConsoleVisible = value;
		}
	}
	
	public static bool isDebugBuild
	{
		get
		{
			return UnityEngine.Debug.isDebugBuild;
		}
	}
	
	/// <summary>
	/// Without ENABLE_LOG defined in the calling assembly, calls to these methods and the
	/// evaluation of their arguments are removed at compile time. With it defined, the log calls
	/// pass through to Unity; the draw and break calls do nothing.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void Break()
	{
	}
	
	/// <summary>
	/// Does nothing even when ENABLE_LOG is defined, so the Unity console is not cleared.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void ClearDeveloperConsole()
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DebugBreak()
	{
	}
	
	/// <summary>
	/// The DrawLine and DrawRay overloads mirror Unity's parameter lists so that existing calls
	/// still compile against this class.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
	}
	
	[Conditional("ENABLE_LOG")]
	public static void Log(object message)
	{
		// Passes the message through unchanged; the optional context overload below also forwards
		// the object to Unity.
		UnityEngine.Debug.Log(message);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void Log(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.Log(message, context);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogError(message, context);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception)
	{
		// The exception is forwarded as it is, with its own stack trace.
		UnityEngine.Debug.LogException(exception);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogException(exception, context);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message)
	{
		// Warnings are removed along with every other log level when ENABLE_LOG is not defined.
		UnityEngine.Debug.LogWarning(message);
	}
	
	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogWarning(message, context);
	}
}
