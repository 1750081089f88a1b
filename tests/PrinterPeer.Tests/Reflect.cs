using System.Reflection;

namespace PrinterPeer.Tests
{
	/// <summary>
	/// Reaches the fields and handlers the tests drive as the program's own events would.
	/// </summary>
	internal static class Reflect
	{
		private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		internal static T Get<T>(object o, string Field)
		{
			return (T)o.GetType().GetField(Field, Members).GetValue(o);
		}

		internal static object Call(object o, string Method, params object[] Args)
		{
			return o.GetType().GetMethod(Method, Members).Invoke(o, Args);
		}
	}
}
