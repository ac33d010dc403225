/*
 * Data record for a prop: a public prop type plus seven float parameters, each exposed through a
 * read-only getter.
 */
using UnityEngine;
public class PropInfor
{
	public PropType m_propType;
	float m_effectTime;
	float m_damDercrese;
	float m_mineRange;
	float m_Dam;
	float m_speedDec;
	float m_produceTime;
	float m_increPer;
	/// <summary>
	/// Every parameter after the type defaults to 0, so callers pass only what their prop uses: new
	/// PropInfor(t, 5) sets EffectTime to 5 and leaves the rest 0; wDam feeds Dam.
	/// </summary>
	public PropInfor(PropType propType,float effectTime=0,float damDecreasePer=0,float mineRange=0,float wDam=0,float speedDec=0,float produceTime=0,float increasePer=0)
	{
		m_propType=propType;
		m_effectTime=effectTime;
		m_damDercrese=damDecreasePer;
		m_mineRange=mineRange;
		m_Dam=wDam;
		m_speedDec=speedDec;
		m_produceTime=produceTime;
		m_increPer=increasePer;
	}
	
	public float EffectTime
	{
		get
		{
			return m_effectTime;
		}
	}
	
	public float DamDercrese
	{
		get
		{
			return m_damDercrese;
		}
	}
	
	public float MineRange
	{
		get
		{
			return m_mineRange;
		}
	}
	public float Dam
	{
		get
		{
			return m_Dam;
		}
	}
	
	public float SpeedDec
	{
		get
		{
			return m_speedDec;
		}
	}
	
	public float ProduceTime
	{
		get
		{
			return m_produceTime;
		}
	}
	
	public float IncreasePer
	{
		get
		{
			return m_increPer;
		}
	}
}
