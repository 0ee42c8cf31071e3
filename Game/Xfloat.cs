/// <summary>
/// A float whose bits are stored XOR-masked with a session key, plus a second masked copy used to detect tampering.
/// Follows Xlong.cs.
/// </summary>
public class Xfloat 
{ 
	/// <summary>
	/// _value is the float's bit pattern XOR _key; _encValue is _value XOR _key2. While both come
	/// from Set, (_encValue ^ _key2) == _value holds, which is what Get checks, and writing either
	/// field alone breaks it.
	/// </summary>
	public int _value, _encValue; 

	/// <summary>
	/// Set runs in the constructor and replaces both keys, so these starting values are never the
	/// ones Get decodes with.
	/// </summary>
	public int _key = 1000;
	public int _key2 = 1000;
		
	public Xfloat(float v) 
	{ 
		Set(v); 
	}

	public void Set(float v)
	{			
		// The keys are copied into the instance, so a value keeps decoding with the keys it was
		// stored under even if SecurityNumber's keys change later; each Set picks up the current
		// ones.
		_key = (int)SecurityNumber.key;
		_key2 = SecurityNumber.key2;
		
		// SingleToInt32Bits reinterprets the bits without rounding, so -0f, infinities and NaN
		// come back unchanged from Get.
		_value = System.BitConverter.SingleToInt32Bits(v) ^ _key; 
		_encValue = _value ^ _key2; 
	}

	public float Get()
	{ 
		// A mismatch only raises SecurityNumber.errorCount; Get still decodes and returns _value ^
		// _key.
		if ((_encValue ^ _key2) != _value)
		{	
			SecurityNumber.errorCount++;
		} 
		return System.BitConverter.Int32BitsToSingle(_value ^ _key); 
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
		// Cast to object so the null test compares references; t == null would bind to the
		// Xfloat-Xfloat operator, which calls Get on null.
		Xfloat t = obj as Xfloat;
		if ((object)t == null) 
			return false; 
		// Decoded floats are compared with ==, so two NaN values are unequal and 0f equals -0f.
		return Get() == t.Get();
	}

	public override string ToString()
	{ 
		// Goes through the implicit float conversion, so printing also runs Get's check.
		return "" + (float)this;
	}
	
	public static implicit operator Xfloat(float v) 
	{ 
		// Every conversion builds a new instance stored under the keys current at that moment.
		return new Xfloat(v); 
	}
	
	public static implicit operator float(Xfloat sValue)
	{
		// A null Xfloat throws NullReferenceException here, as in every operator below that calls
		// Get.
		return sValue.Get();
	}
	
	public static Xfloat operator ++(Xfloat s1)
	{
		// Returns a new Xfloat; x++ rebinds the variable to it, so other references to the old
		// instance keep the old value. At 2^24 the 1 is lost: 16777216f + 1 is 16777216f.
		return (float)s1 + 1;
	}        
	
	public static Xfloat operator --(Xfloat s1)
	{
		return (float)s1 - 1;
	}
	
	public static bool operator ==(float s1, Xfloat s2)
	{
		return s1 == s2.Get();
	}

	public static bool operator ==(Xfloat s1, float s2)
	{
		return s1.Get() == s2;
	}

	public static bool operator ==(Xfloat s1, Xfloat s2)
	{
		return s1.Get() == s2.Get();
	}

	public static bool operator !=(float s1, Xfloat s2)
	{
		return s1 != s2.Get();
	}

	public static bool operator !=(Xfloat s1, float s2)
	{
		return s1.Get() != s2;
	}

	public static bool operator !=(Xfloat s1, Xfloat s2)
	{
		return s1.Get() != s2.Get();
	}

	public static bool operator <(float s1, Xfloat s2)
	{
		return s1 < s2.Get();
	}

	public static bool operator <(Xfloat s1, float s2)
	{
		return s1.Get() < s2;
	}

	public static bool operator <(Xfloat s1, Xfloat s2)
	{
		return s1.Get() < s2.Get();
	}

	public static bool operator >(float s1, Xfloat s2)
	{
		return s1 > s2.Get();
	}

	public static bool operator >(Xfloat s1, float s2)
	{
		return s1.Get() > s2;
	}

	public static bool operator >(Xfloat s1, Xfloat s2)
	{
		return s1.Get() > s2.Get();
	}

	public static bool operator <=(float s1, Xfloat s2)
	{
		return s1 <= s2.Get();
	}

	public static bool operator <=(Xfloat s1, float s2)
	{
		return s1.Get() <= s2;
	}

	public static bool operator <=(Xfloat s1, Xfloat s2)
	{
		return s1.Get() <= s2.Get();
	}

	public static bool operator >=(float s1, Xfloat s2)
	{
		return s1 >= s2.Get();
	}

	public static bool operator >=(Xfloat s1, float s2)
	{
		return s1.Get() >= s2;
	}

	public static bool operator >=(Xfloat s1, Xfloat s2)
	{
		return s1.Get() >= s2.Get();
	}

	// An int or long beside an Xfloat (x > 0) converts as well to float as to Xfloat; these pick the
	// float comparison for it.
	public static bool operator ==(int s1, Xfloat s2)
	{
		// The int is converted to float first, so distinct numbers can compare equal: 16777217
		// becomes 16777216f and equals an Xfloat holding 16777216f.
		return s1 == s2.Get();
	}

	public static bool operator ==(Xfloat s1, int s2)
	{
		return s1.Get() == s2;
	}

	public static bool operator !=(int s1, Xfloat s2)
	{
		return s1 != s2.Get();
	}

	public static bool operator !=(Xfloat s1, int s2)
	{
		return s1.Get() != s2;
	}

	public static bool operator <(int s1, Xfloat s2)
	{
		return s1 < s2.Get();
	}

	public static bool operator <(Xfloat s1, int s2)
	{
		return s1.Get() < s2;
	}

	public static bool operator >(int s1, Xfloat s2)
	{
		return s1 > s2.Get();
	}

	public static bool operator >(Xfloat s1, int s2)
	{
		return s1.Get() > s2;
	}

	public static bool operator <=(int s1, Xfloat s2)
	{
		return s1 <= s2.Get();
	}

	public static bool operator <=(Xfloat s1, int s2)
	{
		return s1.Get() <= s2;
	}

	public static bool operator >=(int s1, Xfloat s2)
	{
		return s1 >= s2.Get();
	}

	public static bool operator >=(Xfloat s1, int s2)
	{
		return s1.Get() >= s2;
	}

	public static bool operator ==(long s1, Xfloat s2)
	{
		// A long is converted to float as well, and rounding loses more of its range than of an
		// int's.
		return s1 == s2.Get();
	}

	public static bool operator ==(Xfloat s1, long s2)
	{
		return s1.Get() == s2;
	}

	public static bool operator !=(long s1, Xfloat s2)
	{
		return s1 != s2.Get();
	}

	public static bool operator !=(Xfloat s1, long s2)
	{
		return s1.Get() != s2;
	}

	public static bool operator <(long s1, Xfloat s2)
	{
		return s1 < s2.Get();
	}

	public static bool operator <(Xfloat s1, long s2)
	{
		return s1.Get() < s2;
	}

	public static bool operator >(long s1, Xfloat s2)
	{
		return s1 > s2.Get();
	}

	public static bool operator >(Xfloat s1, long s2)
	{
		return s1.Get() > s2;
	}

	public static bool operator <=(long s1, Xfloat s2)
	{
		return s1 <= s2.Get();
	}

	public static bool operator <=(Xfloat s1, long s2)
	{
		return s1.Get() <= s2;
	}

	public static bool operator >=(long s1, Xfloat s2)
	{
		return s1 >= s2.Get();
	}

	public static bool operator >=(Xfloat s1, long s2)
	{
		return s1.Get() >= s2;
	}
}
