/// <summary>
/// Declares packet types that derive from ToC_PACKETBASE and hold only public fields. The fields
/// are identifiers for runestones, rides, weapons, blesses, relics, skill cards and characters,
/// plus counts and results. Four classes add no fields. Several pairs share the same field set,
/// such as the two ride experience types.
/// </summary>
public class ToC_SELL_RUNESTONE : ToC_PACKETBASE
{
	/// <summary>
	/// Holds all target ids in one string rather than in an array.
	/// </summary>
	public string		targetRunestoneIds;
}

public class ToC_START_RIDE_EXPERIENCE : ToC_PACKETBASE
{
	public string		rideCode;
	public int			rideCount;
}

/// <summary>
/// Has the same fields as ToC_START_RIDE_EXPERIENCE, so both can be read the same way.
/// </summary>
public class ToC_FINISH_RIDE_EXPERIENCE : ToC_PACKETBASE
{
	public string		rideCode;
	public int			rideCount;
}

public class ToC_CHECK_RIDE_EXPERIENCE : ToC_PACKETBASE
{
	public int			rideCount;
}

public class ToC_RIDEUNLOCK_AFTER_EXPR : ToC_PACKETBASE
{
	public string		rideCode;
}

public class ToC_EQUIPWEAPON : ToC_PACKETBASE
{
	public string				characterType;
	public string				weaponId;
}

public class ToC_ADDWEAPONBLESS : ToC_PACKETBASE
{
	public string				itemType;
}

/// <summary>
/// Has the same single itemType field as ToC_ADDWEAPONBLESS.
/// </summary>
public class ToC_CHANGEWEAPONBLESS : ToC_PACKETBASE
{
	public string				itemType;
}

public class ToC_GETWEAPONBLESSCANDIDATE : ToC_PACKETBASE
{
	public string				itemType;
	/// <summary>
	/// This is an array, unlike the single-string id fields elsewhere in this file.
	/// </summary>
	public  string[]            candidateBlessCodeList;
}

public class ToC_SELECTWEAPONBLESSCANDIDATE : ToC_PACKETBASE
{
	public string				itemType;
    public string               newTargetBlessID;
}

public class ToC_ENCHANTWEAPON : ToC_PACKETBASE
{
	public string				targetWeaponId;
	public string				materialWeaponId;
}

public class ToC_SELL_WEAPON : ToC_PACKETBASE
{
	public string				targetWeaponIds;
}

public class ToC_BUY_CPSTORE : ToC_PACKETBASE
{
	public string				type;
	public string				relicType;
	public string				relicId;
}

public class ToC_EXTRACT_SKILL_CARD : ToC_PACKETBASE
{
	public string				skillCardId;
}

public class ToC_ASSIGN_CHAR_SKILL : ToC_PACKETBASE
{
	public string		targetCharId;
}

public class ToC_COMBINE_SKILL_CARD : ToC_PACKETBASE
{
	public string		newCardId;
}

public class ToC_BUY_EXP_BOOST : ToC_PACKETBASE
{
}

public class ToC_EXTEND_CHAR_INVEN : ToC_PACKETBASE
{
}

public class ToC_EXTEND_PET_INVEN : ToC_PACKETBASE
{
}

public class ToC_BUY_FINISH_STORE : ToC_PACKETBASE
{
	public int				result;
}

public class ToC_EQUIP_PET : ToC_PACKETBASE
{

}
