/*
 * Two plain data records: PetInfor groups a pet's type, a rate string, kind, level range, a normal
 * and a combination skill and a hero type, and PetSkillInfor groups a skill's type and kind, a
 * hero, a description and four multipliers. Constructors take every value and getters expose them
 * read-only; only the public type fields can be changed afterwards.
 */
using UnityEngine;

public class PetInfor
{
	public PetType m_petType;
	string m_Rate;
	Petkind m_petKind;
	int m_minLevel;
	int m_maxLevl;
	PetSkillInfor m_normalSKill;
	PetSkillInfor m_combSkill;
	EHeroType m_privateHero;
	
	/// <summary>
	/// Values are stored as passed with no checks, so a null skill or a minLevel above maxLevel is
	/// kept as given.
	/// </summary>
	public PetInfor(PetType petType,string rate,Petkind petKind,int minLevel,int maxLevel,PetSkillInfor normalSkill,PetSkillInfor combSkill,EHeroType privateHerp)
	{
		m_petType=petType;
		m_Rate=rate;
		m_petKind=petKind;
		m_minLevel=minLevel;
		m_maxLevl=maxLevel;
		m_normalSKill=normalSkill;
		m_combSkill=combSkill;
		m_privateHero=privateHerp;
	}
	public string Rate
	{
		get{return m_Rate;}
	}
	public Petkind PetKind
	{
		get{return m_petKind;}
	}
	
	public int MinLevel
	{
		get{return m_minLevel;}
	}
	
	
	public int MaxLevel
	{
		get{return m_maxLevl;}
	}
	
	public PetSkillInfor NormalSkill
	{
		get{return m_normalSKill;}
	}
	
	public PetSkillInfor CombSKill
	{
		get{return m_combSkill;}
	}
	
	public EHeroType PrivateHero
	{
		get{return m_privateHero;}
	}
}

public class PetSkillInfor
{
	public PetSkillType m_petSkillType;
	int m_petSkillKind;
	EHeroType m_combHero;
	string m_description;
	float m_timeFactor;
	float m_damageFactor;
	float m_scoreFactor;
	float m_attributeFactor;
	public PetSkillInfor(PetSkillType petSkillType,int petSkillKind,EHeroType combHero,string description,float timeFactor,float damageFactor,float scoreFactor,float attributeFactor)
	{
		m_petSkillType=petSkillType;
		m_petSkillKind=petSkillKind;
		m_combHero=combHero;
		m_description=description;
		m_timeFactor=timeFactor;
		m_damageFactor=damageFactor;
		m_scoreFactor=scoreFactor;
		m_attributeFactor=attributeFactor;
	}
	
	public int PetSkillKind
	{
		get{return m_petSkillKind;}
	}
	public EHeroType CombHero
	{
		// The hero is reported only for skill kind 1; any other kind gives EHeroType.None, e.g.
		// kind 0 stored with a real hero still returns None.
		get{return m_petSkillKind==1?m_combHero:EHeroType.None;}
	}
	
	public string Description
	{
		get{return m_description;}
	}
	
	public float TimeFactor
	{
		get{return m_timeFactor;}
	}
	
	public float DamageFactor
	{
		get{return m_damageFactor;}
	}
	
	public float ScoreFactor
	{
		get{return m_scoreFactor;}
	}
	
	public float AttributeFactor
	{
		get{return m_attributeFactor;}
	}
}
