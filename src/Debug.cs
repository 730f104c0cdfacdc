/*
 * Replaces UnityEngine.Debug in the global namespace with a static class whose log, draw, assert
 * and break methods all have empty bodies. Calls to Debug from global-namespace code resolve here
 * and do nothing; only isDebugBuild forwards to Unity.
 */
using UnityEngine;

public static class Debug
{
	/// <summary>
	/// Still forwarded, so callers can branch on a development build even though every logging call
	/// here is silent.
	/// </summary>
	public static bool isDebugBuild{ get{ return UnityEngine.Debug.isDebugBuild; } }

	public static void Log( object message )
	{
	}
	
	public static void Log( object message, Object context )
	{
	}
	
	public static void LogError( object message )
	{
	}
	
	public static void LogError( object message, Object context )
	{
	}
	
	public static void LogWarning( object message )
	{
	}
	
	public static void LogWarning( object message, Object context )
	{
	}
	
	public static void LogException( System.Exception ex )
	{
	}

    public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
    {
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0.0f, bool depthTest = true)
    {
    }

    public static void Assert(bool condition)
    {
    }

    public static void Assert(bool condition, object message)
    {
    }

    public static void LogFormat(string format, params object[] args)
    {
    }

    public static void LogWarningFormat(string format, params object[] args)
    {
    }
    public static void LogErrorFormat(string format, params object[] args)
    {
    }

    public static void Break()
    {
    }

    public static void DebugBreak()
    {
    }
}
