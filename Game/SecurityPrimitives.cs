/*
 * Wraps float, int and long so that the live value is held only as encrypted bytes. Each
 * constructor stores the number's text through SecurityData.Encrypt, which also fills sum, and
 * each conversion back decrypts and parses that text. A sum mismatch decrypts to "0", so the value
 * reads as zero. Implicit conversions both ways let these types mix with plain numbers. Arithmetic
 * converts to the plain type and builds a new instance, so every change re-encrypts rather than
 * altering existing bytes.
 */
using UnityEngine;

public class Sfloat
{	
	public float orgValue;
	/// <summary>
	/// sum and _value must stay paired: both are written by the constructor's Encrypt call, and
	/// editing either one alone makes every read return 0.
	/// </summary>
	public int sum;
	public byte[] _value;
    public Sfloat(float v)
    {
		_value = SecurityData.Encrypt( v.ToString(),ref sum);
    }
	public override string ToString()
	{
		// Decrypts and parses on every call.
		return string.Format ("" + (float)this);
	}
	public override int GetHashCode()
	{
		// The hash comes from object identity, not from the stored number.
		return base.GetHashCode ();
	}
	public override bool Equals(object obj)
	{
		if(obj == null) return false;
		Sfloat orgObj = obj as Sfloat;
		if((object)orgObj == null) return false;
		
		float op1 = (float)this;
		float op2 = (float)orgObj;
		return op1 == op2;
	}
	public static implicit operator Sfloat(float v)
	{
		return new Sfloat(v);
	}
	public static implicit operator float(Sfloat sValue)
	{
		// v.ToString and float.Parse both use the current culture, so a value written and read
		// under the same culture round-trips; for example, 1.5f is stored as the text "1.5".
		return float.Parse(SecurityData.Decrypt(sValue._value,sValue.sum));
	}
	public static Sfloat operator ++(Sfloat s1)
	{
		// Sfloat defines no + operator, so both operands convert to float and are added, and the
		// sum converts back into a fresh Sfloat; the instance passed in is left unchanged.
		return s1 = (Sfloat)1.0f + s1;
	}
	public static Sfloat operator --(Sfloat s1)
	{
		return s1 = -1.0f + s1;
	}
	public static bool operator ==(Sfloat s1, Sfloat s2)
	{
		// Casting to object compares references without re-entering this operator, so two nulls
		// are equal and null never equals a value.
		if((object)s1 == null || (object)s2 == null) return (object)s1 == (object)s2;
		float op1 = (float)s1;
		float op2 = (float)s2;
		return op1 == op2;
	}
	public static bool operator !=(Sfloat s1, Sfloat s2)
	{
		if((object)s1 == null || (object)s2 == null) return (object)s1 != (object)s2;
		float op1 = (float)s1;
		float op2 = (float)s2;
		return !(op1 == op2);
	}
	public static bool operator <(Sfloat s1, Sfloat s2)
	{
		// Relational operators decrypt both operands on every comparison.
		float op1 = (float)s1;
		float op2 = (float)s2;
		return op1 < op2;
	}
	public static bool operator >(Sfloat s1, Sfloat s2)
	{
		float op1 = (float)s1;
		float op2 = (float)s2;
		return op1 > op2;
	}
	public static bool operator >=(Sfloat s1, Sfloat s2)
	{
		float op1 = (float)s1;
		float op2 = (float)s2;
		return op1 >= op2;
	}
	public static bool operator <=(Sfloat s1, Sfloat s2)
	{
		float op1 = (float)s1;
		float op2 = (float)s2;
		return op1 <= op2;
	}
}
public class Sint
{
	public int orgValue;
	public int sum;
	public byte[] _value;
    public Sint(int v)
    {
		_value = SecurityData.Encrypt( v.ToString(),ref sum);
    }
	public override string ToString()
	{
		return string.Format ("" + (int)this);
	}
	public override int GetHashCode()
	{
		return base.GetHashCode ();
	}
	public override bool Equals(object obj)
	{
		if(obj == null) return false;
		Sint orgObj = obj as Sint;
		if((object)orgObj == null) return false;
		
		int op1 = (int)this;
		int op2 = (int)orgObj;
		return op1 == op2;
	}
	public static implicit operator Sint(int v)
	{
		return new Sint(v);
	}
	public static implicit operator int(Sint sValue)
	{
		// A sum mismatch yields int.Parse("0"), that is 0, rather than an exception.
		return int.Parse(SecurityData.Decrypt(sValue._value,sValue.sum));
	}
	public static Sint operator ++(Sint s1)
	{
		// 1 + s1 runs in int arithmetic, so incrementing int.MaxValue wraps to int.MinValue in the
		// default unchecked context.
		return s1 = (Sint)1 + s1;
	}
	public static Sint operator --(Sint s1)
	{
		return s1 = -1 + s1;
	}
	public static bool operator ==(Sint s1, Sint s2)
	{
		if((object)s1 == null || (object)s2 == null) return (object)s1 == (object)s2;
		int op1 = (int)s1;
		int op2 = (int)s2;
		return op1 == op2;
	}
	public static bool operator !=(Sint s1, Sint s2)
	{
		if((object)s1 == null || (object)s2 == null) return (object)s1 != (object)s2;
		int op1 = (int)s1;
		int op2 = (int)s2;
		return !(op1 == op2);
	}
	public static bool operator <(Sint s1, Sint s2)
	{
		int op1 = (int)s1;
		int op2 = (int)s2;
		return op1 < op2;
	}
	public static bool operator >(Sint s1, Sint s2)
	{
		int op1 = (int)s1;
		int op2 = (int)s2;
		return op1 > op2;
	}
	public static bool operator >=(Sint s1, Sint s2)
	{
		int op1 = (int)s1;
		int op2 = (int)s2;
		return op1 >= op2;
	}
	public static bool operator <=(Sint s1, Sint s2)
	{
		int op1 = (int)s1;
		int op2 = (int)s2;
		return op1 <= op2;
	}
}
public class Slong
{
	public long orgValue;
	public int sum;
	public byte[] _value;
    public Slong(long v)
    {
		_value = SecurityData.Encrypt( v.ToString(),ref sum);
    }
	public override string ToString()
	{
		return string.Format ("" + (long)this);
	}
	public override int GetHashCode()
	{
		return base.GetHashCode ();
	}
	public override bool Equals(object obj)
	{
		if(obj == null) return false;
		Slong orgObj = obj as Slong;
		if((object)orgObj == null) return false;
		
		long op1 = (long)this;
		long op2 = (long)orgObj;
		return op1 == op2;
	}
	public static implicit operator Slong(long v)
	{
		return new Slong(v);
	}
	public static implicit operator long(Slong sValue)
	{
		return long.Parse(SecurityData.Decrypt(sValue._value,sValue.sum));
	}
	public static Slong operator ++(Slong s1)
	{
		// Same pattern as Sint: both operands convert to long for the addition, and the result is
		// re-encrypted into a new Slong.
		return s1 = (Slong)1L + s1;
	}
	public static Slong operator --(Slong s1)
	{
		return s1 = (Slong)(-1L) + s1;
	}
	public static bool operator ==(Slong s1, Slong s2)
	{
		if((object)s1 == null || (object)s2 == null) return (object)s1 == (object)s2;
		long op1 = (long)s1;
		long op2 = (long)s2;
		return op1 == op2;
	}
	public static bool operator !=(Slong s1, Slong s2)
	{
		if((object)s1 == null || (object)s2 == null) return (object)s1 != (object)s2;
		long op1 = (long)s1;
		long op2 = (long)s2;
		return !(op1 == op2);
	}
	public static bool operator <(Slong s1, Slong s2)
	{
		long op1 = (long)s1;
		long op2 = (long)s2;
		return op1 < op2;
	}
	public static bool operator >(Slong s1, Slong s2)
	{
		long op1 = (long)s1;
		long op2 = (long)s2;
		return op1 > op2;
	}
	public static bool operator >=(Slong s1, Slong s2)
	{
		long op1 = (long)s1;
		long op2 = (long)s2;
		return op1 >= op2;
	}
	public static bool operator <=(Slong s1, Slong s2)
	{
		long op1 = (long)s1;
		long op2 = (long)s2;
		return op1 <= op2;
	}
}
