using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

/// <summary>
/// Runs a test's body on a freshly loaded copy of the game, the stand-ins and the start, so each
/// test begins with the static state of a new launch (the game keeps much of its state in statics).
/// The body must be a lambda that captures nothing.
/// </summary>
public static class Fresh
{
	static readonly string[] own = { "Game", "Stubs", "Start", "GameServer", "Tests" };

	class Copy : AssemblyLoadContext
	{
		public Copy() : base("fresh game", true) { }

		protected override Assembly Load(AssemblyName name)
		{
			if (Array.IndexOf(own, name.Name) < 0)
				return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	public static void Run(Action body)
	{
		Copy copy = new Copy();
		try
		{
			Assembly tests = copy.LoadFromAssemblyPath(typeof(Fresh).Assembly.Location);
			MethodBase method = tests.ManifestModule.ResolveMethod(body.Method.MetadataToken);
			object target = null;
			if (!method.IsStatic)
			{
				FieldInfo single = method.DeclaringType.GetField("<>9", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				if (single == null)
					throw new ArgumentException("the test's body must capture nothing");
				target = single.GetValue(null);
			}
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
		finally
		{
			copy.Unload();
		}
	}
}
