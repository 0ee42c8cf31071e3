/// <summary>
/// What a collection achievement's goals are: the keys of AchievementCollectionData.goals name
/// cards, pets or relics of this kind (AchievementCollectionGoal draws each kind differently).
/// </summary>
public enum COLLECTION_TYPE
{
	CHAR,
	PET,
	RUNE,
	ACC,
	FOSSIL,
	MAGIC,
	ANCIENT,
	SKILL
}
