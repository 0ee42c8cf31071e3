/// <summary>
/// A second masked bool type, used for the run's flags (FieldObject.isAir, Player and
/// ItemStatusManager); it works as Xbool does.
/// </summary>
public class Xbool2 : Xbool
{
	public Xbool2(bool v) : base(v)
	{
	}

	public static implicit operator Xbool2(bool v)
	{
		return new Xbool2(v);
	}
}
