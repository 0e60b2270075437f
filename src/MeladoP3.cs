/*
 * Stores four mutable integers and compares instances by value on three of them, with a hash code
 * that matches that comparison.
 */
using UnityEngine;

public class MeladoP3 : System.IEquatable<MeladoP3>{
	int _pedra;
	int _creditos;
	int _id;
	int _numero;

	public int pedra{
		get { return _pedra; }
		set { _pedra = value; } 
	}

	public int creditos{
		get { return _creditos; }
		set { _creditos = value; } 
	}

	public int id{
		get { return _id; }
		set { _id = value; } 
	}

	public int numero{
		get { return _numero; }
		set { _numero = value; } 
	}

	public bool Equals(MeladoP3 a)
	{
		if (ReferenceEquals(null, a))
		{
			return false;
		}
	 
		if (ReferenceEquals(this, a))
		{
			return true;
		}

		// numero is not compared, so two objects that differ only in numero are equal.
		return pedra == a.pedra && creditos == a.creditos && id == a.id;
	}

	public override bool Equals(object a)
	{
		return Equals(a as MeladoP3);
	}

	public override int GetHashCode()
	{
		// Hashes the same three fields that Equals compares, so equal objects get equal hashes.
		int hash = 17;
		hash = hash * 23 + pedra.GetHashCode();
		hash = hash * 23 + creditos.GetHashCode();
		hash = hash * 23 + id.GetHashCode();
		return hash;
	}
}
