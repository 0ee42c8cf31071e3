/*
 * Holds a long in memory only in encoded form. Set XORs the value with a key and stores a second
 * copy XORed with a second key; Get checks the two copies against each other and decodes. A
 * mismatch only increments SecurityNumber.errorCount, and the decoded value is still returned.
 * Implicit conversions to and from long let it stand in for a long in arithmetic and comparisons.
 */
using UnityEngine;
public class Xlong 
{ 
	public long _value, _encValue; 

	/// <summary>
	/// These defaults are always overwritten by Set, which the constructor calls. Each instance
	/// keeps the keys it was encoded with, so later changes to SecurityNumber's keys don't break
	/// existing values.
	/// </summary>
	public long _key = 1000;
	public int _key2 = 1000;
		
	public Xlong(long v) 
	{ 
		Set(v); 
	}

	public void Set(long v)
	{			
		_key = SecurityNumber.key;
		_key2 = SecurityNumber.key2;
		
		// For example, with keys 12 and 10, the value 5 is stored as _value 9 and _encValue 3. Get
		// checks that 3 ^ 10 equals 9, then returns 9 ^ 12 = 5.
		_value = v ^ _key; 
		_encValue = _value ^ _key2; 
	}

	public long Get()
	{ 
		if ((_encValue ^ _key2) != _value)
		{	
			SecurityNumber.errorCount++;
		} 
		return _value ^ _key; 
	}
	
	public override int GetHashCode() 
	{ 
		return base.GetHashCode(); 
	}
	
    public override bool Equals(object obj)
    {
        if (obj == null) 
			return false; 
		Xlong t = obj as Xlong;
        
		if ((object)t == null) 
			return false; 
		
		// Compares decoded values, so two instances encoded under different keys are still equal
		// when they hold the same number.
		return Get() == t.Get();
    }
	
	public override string ToString()
	{ 
		return "" + (long)this;
	}
	
	public static implicit operator Xlong(long v) 
	{ 
		return new Xlong(v); 
	}
	
    public static implicit operator long(Xlong sValue)
    {
        return sValue.Get();
    }
	
	/// <summary>
	/// Produces a new instance encoded with the current keys. Other references to the old instance
	/// keep the old value.
	/// </summary>
	public static Xlong operator ++(Xlong s1)
	{
		s1 = (long)s1 + 1;        
		return s1;
	}        
	
	public static Xlong operator --(Xlong s1)
	{
		s1 = (long)s1 - 1;        
		return s1;		
	}
	
	public static bool operator ==(long s1, Xlong s2)
	{    
		return s1 == s2.Get();
	}        
	
	public static bool operator !=(long s1, Xlong s2)
	{    
		return !(s1 == s2.Get()); 
	}        
	
	public static bool operator ==(Xlong s1, long s2)
	{    
		return s1.Get() == s2;
	}        
	
	public static bool operator !=(Xlong s1, long s2)
	{    
		return !(s1.Get() == s2); 
	}
	
	public static bool operator <(long s1, Xlong s2)
	{
		return s1 < s2.Get();
	}

	public static bool operator >(long s1, Xlong s2)
	{
		return s1 > s2.Get();
	}

	public static bool operator <(Xlong s1, long s2)
	{
		return s1.Get() < s2;
	}

	public static bool operator >(Xlong s1, long s2)
	{
		return s1.Get() > s2;
	}
	
	public static bool operator <= (long s1, Xlong s2)
	{
		return s1 <= s2.Get();
	}

	public static bool operator >=(long s1, Xlong s2)
	{
		return s1 >= s2.Get();
	}
	
	public static bool operator <=(Xlong s1, long s2)
	{
		return s1.Get() <= s2;
	}

	public static bool operator >=(Xlong s1, long s2)
	{
		return s1.Get() >= s2;
	}
}
