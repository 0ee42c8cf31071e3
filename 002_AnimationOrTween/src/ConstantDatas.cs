namespace Epic
{
	/// <summary>
	/// Constants shared by the character displays.
	/// </summary>
	public static class ConstantDatas
	{
		/// <summary>
		/// Frames per second of a character's motions, e.g. the run motion that CharacterPerview
		/// plays at 20 by default.
		/// </summary>
		public static class CharacterAnimationType
		{
			public const int RUN = 20;
		}
	}
}
