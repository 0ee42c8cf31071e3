/// <summary>
/// A bool stored XOR-masked with a session key, plus a second masked copy used to detect tampering.
/// Follows Xlong.cs.
/// </summary>
public class Xbool 
{ 
	public int _value, _encValue; 

	public int _key = 1000;
	public int _key2 = 1000;
		
	public Xbool(bool v) 
	{ 
		Set(v); 
	}

	public void Set(bool v)
	{			
		_key = (int)SecurityNumber.key;
		_key2 = SecurityNumber.key2;
		
		_value = (v ? 1 : 0) ^ _key; 
		_encValue = _value ^ _key2; 
	}

	public bool Get()
	{ 
		if ((_encValue ^ _key2) != _value)
		{	
			SecurityNumber.errorCount++;
		} 
		return (_value ^ _key) != 0; 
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
		Xbool t = obj as Xbool;
		if ((object)t == null) 
			return false; 
		return Get() == t.Get();
	}

	public override string ToString()
	{ 
		return "" + (bool)this;
	}
	
	public static implicit operator Xbool(bool v) 
	{ 
		return new Xbool(v); 
	}
	
	public static implicit operator bool(Xbool sValue)
	{
		return sValue.Get();
	}
	
	public static bool operator ==(bool s1, Xbool s2)
	{
		return s1 == s2.Get();
	}

	public static bool operator ==(Xbool s1, bool s2)
	{
		return s1.Get() == s2;
	}

	public static bool operator ==(Xbool s1, Xbool s2)
	{
		return s1.Get() == s2.Get();
	}

	public static bool operator !=(bool s1, Xbool s2)
	{
		return s1 != s2.Get();
	}

	public static bool operator !=(Xbool s1, bool s2)
	{
		return s1.Get() != s2;
	}

	public static bool operator !=(Xbool s1, Xbool s2)
	{
		return s1.Get() != s2.Get();
	}
}
