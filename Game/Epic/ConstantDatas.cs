// Constants shared by the screens that show the characters.
namespace Epic
{
	public static class ConstantDatas
	{
		/// <summary>
		/// The frame rates the characters' motions are shown at.
		/// </summary>
		public static class CharacterAnimationType
		{
			/// <summary>
			/// The run, as CharacterPerview shows it by default.
			/// </summary>
			public const int RUN = 20;
		}
	}
}
