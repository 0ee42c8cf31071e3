using System;

/// <summary>
/// The session keys that Xlong and the Xint family mask their values with, and the count of
/// tampering that their Get found.
/// </summary>
public static class SecurityNumber
{
	static Random random = new Random();

	public static long key = ((long)random.Next() << 32) | (uint)random.Next();
	public static int key2 = random.Next();
	public static int errorCount = 0;
}
