/// <summary>
/// An int stored XOR-masked with a session key, plus a second masked copy used to detect tampering.
/// Follows Xlong.cs.
/// </summary>
public class Xint 
{ 
	/// <summary>
	/// _value is v XOR _key and _encValue is _value XOR _key2; Get treats (_encValue ^ _key2) !=
	/// _value as tampering.
	/// </summary>
	public int _value, _encValue; 

	public int _key = 1000;
	public int _key2 = 1000;
		
	public Xint(int v) 
	{ 
		Set(v); 
	}

	public void Set(int v)
	{			
		// The keys are copied per instance at every Set, so decoding uses the keys the value was
		// stored with, not SecurityNumber's current ones.
		_key = (int)SecurityNumber.key;
		_key2 = SecurityNumber.key2;
		
		_value = v ^ _key; 
		_encValue = _value ^ _key2; 
	}

	public int Get()
	{ 
		// A mismatch only raises SecurityNumber.errorCount; the decoded value is still returned.
		if ((_encValue ^ _key2) != _value)
		{	
			SecurityNumber.errorCount++;
		} 
		return _value ^ _key; 
	}

	/// <summary>
	/// GetHashCode uses the reference hash while Equals compares values, as Xlong does.
	/// </summary>
	public override int GetHashCode() 
	{ 
		return base.GetHashCode(); 
	}
	
	public override bool Equals(object obj)
	{
		// The object cast keeps the null test from binding to the Xint-Xint == operator, which
		// would call Get on null.
		Xint t = obj as Xint;
		if ((object)t == null) 
			return false; 
		return Get() == t.Get();
	}

	public override string ToString()
	{ 
		return "" + (int)this;
	}
	
	public static implicit operator Xint(int v) 
	{ 
		return new Xint(v); 
	}
	
	public static implicit operator int(Xint sValue)
	{
		// A null Xint throws NullReferenceException here and in every operator that calls Get.
		return sValue.Get();
	}
	
	public static Xint operator ++(Xint s1)
	{
		// Builds a new Xint that the variable is rebound to; in an unchecked context int.MaxValue
		// + 1 wraps to int.MinValue.
		return (int)s1 + 1;
	}        
	
	public static Xint operator --(Xint s1)
	{
		return (int)s1 - 1;
	}
	
	public static bool operator ==(int s1, Xint s2)
	{
		return s1 == s2.Get();
	}

	public static bool operator ==(Xint s1, int s2)
	{
		return s1.Get() == s2;
	}

	public static bool operator ==(Xint s1, Xint s2)
	{
		return s1.Get() == s2.Get();
	}

	public static bool operator !=(int s1, Xint s2)
	{
		return s1 != s2.Get();
	}

	public static bool operator !=(Xint s1, int s2)
	{
		return s1.Get() != s2;
	}

	public static bool operator !=(Xint s1, Xint s2)
	{
		return s1.Get() != s2.Get();
	}

	public static bool operator <(int s1, Xint s2)
	{
		return s1 < s2.Get();
	}

	public static bool operator <(Xint s1, int s2)
	{
		return s1.Get() < s2;
	}

	public static bool operator <(Xint s1, Xint s2)
	{
		return s1.Get() < s2.Get();
	}

	public static bool operator >(int s1, Xint s2)
	{
		return s1 > s2.Get();
	}

	public static bool operator >(Xint s1, int s2)
	{
		return s1.Get() > s2;
	}

	public static bool operator >(Xint s1, Xint s2)
	{
		return s1.Get() > s2.Get();
	}

	public static bool operator <=(int s1, Xint s2)
	{
		return s1 <= s2.Get();
	}

	public static bool operator <=(Xint s1, int s2)
	{
		return s1.Get() <= s2;
	}

	public static bool operator <=(Xint s1, Xint s2)
	{
		return s1.Get() <= s2.Get();
	}

	public static bool operator >=(int s1, Xint s2)
	{
		return s1 >= s2.Get();
	}

	public static bool operator >=(Xint s1, int s2)
	{
		return s1.Get() >= s2;
	}

	public static bool operator >=(Xint s1, Xint s2)
	{
		return s1.Get() >= s2.Get();
	}
}
