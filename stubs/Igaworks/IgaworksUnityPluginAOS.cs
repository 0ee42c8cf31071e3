// Stand-in for the IGAWorks analytics plug-in for Android: the calls succeed and are counted;
// nothing is sent anywhere.
public static class IgaworksUnityPluginAOS
{
	public static bool initialized;

	public static void InitPlugin()
	{
		initialized = true;
	}

	public static class Common
	{
		public static int applicationStarts;
		public static int sessionStarts;

		public static void startApplication()
		{
			applicationStarts++;
		}

		public static void startSession()
		{
			sessionStarts++;
		}
	}
}
