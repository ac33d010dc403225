/*
 * REUnit
 * 
 * Units are capable of belonging to a faction
 * and possess stats
 * 
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class REUnit : REObject
{
	/// <summary>
	/// HasFaction becomes true only through SetFaction.
	/// </summary>
	[HideInInspector]
	public bool HasFaction;
	[HideInInspector]
	public string Faction = "None";
	
	public string UnitType = "Generic";
	
	/// <summary>
	/// Maps each stat name to its fields. CreateStat fills Base, Current, Min and Max, and the
	/// other stat methods read and write those keys.
	/// </summary>
	[HideInInspector]
    public Dictionary<string, Dictionary<string, float>> STATS = new Dictionary<string, Dictionary<string, float>>();
	
	public REUnit()
	{

	}
	
	/// <summary>
	/// Setting the current faction does nothing. Otherwise the unit leaves its old faction's list,
	/// unless that faction was None, and joins the new one under its ID. ID is assigned in
	/// OnInitialized, so before Start it is still 0.
	/// </summary>
	public void SetFaction(string theFaction)
	{
		if(theFaction != Faction)
		{
			if(Faction != "None")
			{
				REGame.GetGameInstanceObject().UnRegisterUnit(ID, Faction);
			}
			
			Faction = theFaction;
			HasFaction = true;
			
			REGame.GetGameInstanceObject().RegisterUnit(this, ID, Faction);
		}
	}
	
	/* REUnit static utility */
	public static REUnit FindUnitWithName(string internalName)
	{
		// Returns the first unit in registry order whose InternalName matches, or null. The
		// overloads below do the same by faction or by UnitType, or collect all matches into a new
		// list, which is empty when nothing matches.
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		
		foreach(REUnit unit in units)
		{
			if(unit.InternalName == internalName)
			{
				return unit;
			}
		}
		
		return null;
	}
	
	public static REUnit FindUnitWithName(string internalName, string ofFaction)
	{
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);		
		foreach(REUnit unit in units)
		{
			if(unit.InternalName == internalName)
			{
				return unit;
			}
		}
		
		return null;
	}
	
	public static System.Collections.Generic.List<REUnit> FindAllUnitsWithName(string internalName)
	{
		System.Collections.Generic.List<REUnit> returnValue = new System.Collections.Generic.List<REUnit>();
		
		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		foreach(REUnit unit in units)
		{
			if(unit.InternalName == internalName)
			{
				returnValue.Add(unit);
			}
		}
		
		return returnValue;
	}
	
	public static System.Collections.Generic.List<REUnit> FindAllUnitsWithName(string internalName, string ofFaction)
	{
		System.Collections.Generic.List<REUnit> returnValue = new System.Collections.Generic.List<REUnit>();
		
		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		foreach(REUnit unit in units)
		{
			if(unit.InternalName == internalName)
			{
				returnValue.Add(unit);
			}
		}
		
		return returnValue;
	}
	
	public static REUnit FindUnitOfType(string theType)
	{
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		
		foreach(REUnit unit in units)
		{
			if(unit.UnitType == theType)
			{
				return unit;
			}
		}
		
		return null;
	}
	
	public static REUnit FindUnitOfType(string theType, string ofFaction)
	{
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);		
		foreach(REUnit unit in units)
		{
			if(unit.UnitType == theType)
			{
				return unit;
			}
		}
		
		return null;
	}
	
	public static System.Collections.Generic.List<REUnit> FindAllUnitsOfType(string theType)
	{
		System.Collections.Generic.List<REUnit> returnValue = new System.Collections.Generic.List<REUnit>();
		
		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		foreach(REUnit unit in units)
		{
			if(unit.UnitType == theType)
			{
				returnValue.Add(unit);
			}
		}
		
		return returnValue;
	}
	
	public static System.Collections.Generic.List<REUnit> FindAllUnitsOfType(string theType, string ofFaction)
	{
		System.Collections.Generic.List<REUnit> returnValue = new System.Collections.Generic.List<REUnit>();
		
		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		foreach(REUnit unit in units)
		{
			if(unit.UnitType == theType)
			{
				returnValue.Add(unit);
			}
		}
		
		return returnValue;
	}
	
	public static REUnit GetRandomUnit()
	{
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		
		if(units.Count > 0)
		{
			// Integer Random.Range excludes the maximum, so every index from 0 to Count-1 can be
			// chosen.
			return units[UnityEngine.Random.Range(0, units.Count)];
		}
		
		return null;
	}
	
	public static REUnit GetRandomUnit(string ofFaction)
	{
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		
		if(units.Count > 0)
		{
			return units[UnityEngine.Random.Range(0, units.Count)];
		}
		
		return null;
	}
	
	public REUnit GetNearestUnit()
	{
		REUnit returnValue = null;

		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		
		if(units.Count > 0)
		{
			Vector3 diff = new Vector3();
			float dist = 0f;
			// This unit is skipped, and because the test is <=, a tie goes to the unit later in
			// the list. The result is null when no other unit is registered.
			float nearest = float.MaxValue;
		
			foreach(REUnit h in units)
			{
				diff = CachedTransform.position - h.CachedTransform.position;
				dist = diff.sqrMagnitude;
				
				if(h != this && dist <= nearest)
				{
					nearest = dist;
					returnValue = h;
				}
			}
		}
		
		return returnValue;		
	}
	
	public REUnit GetNearestUnit(string ofFaction)
	{
		REUnit returnValue = null;
		
		List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		if(units.Count > 0)
		{
			Vector3 diff = new Vector3();
			float dist = 0f;
			float nearest = float.MaxValue;
		
			foreach(REUnit h in units)
			{
				diff = CachedTransform.position - h.CachedTransform.position;
				dist = diff.sqrMagnitude;
				
				if(h != this && dist <= nearest)
				{
					nearest = dist;
					returnValue = h;
				}
			}
		}
		
		
		return returnValue;		
	}
	
	public REUnit GetNearestUnit(float WithinRange)
	{
		REUnit returnValue = null;
		
		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits();
		
		if(units.Count > 0)
		{
			Vector3 diff = new Vector3();
			float dist = 0f;
			// The squared range is the starting bound, so only units within WithinRange,
			// inclusive, can win; otherwise the result is null.
			float nearest = WithinRange * WithinRange;
		
			foreach(REUnit h in units)
			{
				diff = CachedTransform.position - h.CachedTransform.position;
				dist = diff.sqrMagnitude;
				
				if(h != this && dist <= nearest)
				{
					nearest = dist;
					returnValue = h;
				}
			}
		}
		return returnValue;		
	}
	
	public REUnit GetNearestUnit(string ofFaction, float WithinRange)
	{
		REUnit returnValue = null;

		System.Collections.Generic.List<REUnit> units = REGame.GetGameInstanceObject().GetAllUnits(ofFaction);
		
		if(units.Count > 0)
		{			
			Vector3 diff = new Vector3();
			float dist = 0f;
			float nearest = WithinRange * WithinRange;			
			
			foreach(REUnit h in units)
			{
				diff = CachedTransform.position - h.CachedTransform.position;
				dist = diff.sqrMagnitude;
				
				if(h != this && dist <= nearest)
				{
					nearest = dist;
					returnValue = h;
				}
			}
		}
		
		return returnValue;		
	}
	
	//STATS
    public void CreateStat(string withName)
    {
        // Calling this for an existing stat resets all four fields, Current included.
        if(!STATS.ContainsKey(withName))
        {
            STATS[withName] = new Dictionary<string, float>();
        }
        
        STATS[withName]["Base"] = 0f;
        STATS[withName]["Current"] = 0f;
        STATS[withName]["Min"] = 0f;
        STATS[withName]["Max"] = 999999f;
    }
	
    /// <summary>
    /// Base is left unset for a new stat, so a later GetStat(name, "Base") throws
    /// KeyNotFoundException.
    /// </summary>
    public void CreateStat(string withName, float withCurrent, float withMin, float withMax)
    {
        if(!STATS.ContainsKey(withName))
        {
            STATS[withName] = new Dictionary<string, float>();
        }
        
        STATS[withName]["Current"] = withCurrent;
        STATS[withName]["Min"] = withMin;
        STATS[withName]["Max"] = withMax;
    }
	
    public float GetStat(string theStat, string theValue)
    {
        // Throws KeyNotFoundException for an unknown stat or field.
        return STATS[theStat][theValue];
    }
	
    public void SetStat(string theStat, float theAmount)
    {
        // changeAmount is the clamped difference passed to OnStatModified. For example, with
        // Current 50 and Max 100, SetStat(120) stores 100 and reports +50. A target of exactly 0
        // leaves changeAmount at 0, so no event is raised for it.
        float changeAmount = 0f;

        if(theAmount > 0f)
        {
            if(theAmount > STATS[theStat]["Max"])
            {
                changeAmount = STATS[theStat]["Max"] - STATS[theStat]["Current"];
            }
            else
            {
                changeAmount = theAmount - STATS[theStat]["Current"];
            }
        }

        if(theAmount < 0f)
        {
            if(theAmount < STATS[theStat]["Min"])
            {
                changeAmount = STATS[theStat]["Min"] - STATS[theStat]["Current"];
            }
            else
            {
                changeAmount = theAmount - STATS[theStat]["Current"];
            }
        }

        // Current is written first and then clamped into the range Min to Max.
        STATS[theStat]["Current"] = theAmount;

        if(STATS[theStat]["Current"] > STATS[theStat]["Max"])
        {
            STATS[theStat]["Current"] = STATS[theStat]["Max"];
        }

        if(STATS[theStat]["Current"] < STATS[theStat]["Min"])
        {
            STATS[theStat]["Current"] = STATS[theStat]["Min"];
        }

        if(changeAmount != 0f)
        {
            OnStatModified(theStat, changeAmount);
        }
    }
	
    public void ModifyStat(string theStat, float theAmount)
    {
        // For example, with Current 90 and Max 100, ModifyStat(+25) adds up to 115, clamps to 100
        // and reports +10. With Current 5 and Min 0, ModifyStat(-8) ends at 0 and reports -5. A
        // change that the clamp reduces to nothing raises no event.
        float changeAmount = 0f;

        if(theAmount > 0f)
        {
            if(STATS[theStat]["Current"] + theAmount > STATS[theStat]["Max"])
            {
                changeAmount = STATS[theStat]["Max"] - STATS[theStat]["Current"];
            }
            else
            {
                changeAmount = theAmount;
            }
        }

        if(theAmount < 0f)
        {
            if(STATS[theStat]["Current"] + theAmount < STATS[theStat]["Min"])
            {
                changeAmount = STATS[theStat]["Min"] - STATS[theStat]["Current"];
            }
            else
            {
                changeAmount = theAmount;
            }
        }

        STATS[theStat]["Current"] += theAmount;

        if(STATS[theStat]["Current"] > STATS[theStat]["Max"])
        {
            STATS[theStat]["Current"] = STATS[theStat]["Max"];
        }

        if(STATS[theStat]["Current"] < STATS[theStat]["Min"])
        {
            STATS[theStat]["Current"] = STATS[theStat]["Min"];
        }

        if(changeAmount != 0f)
        {
            OnStatModified(theStat, changeAmount);
        }
    }
	
    /// <summary>
    /// None of the bound setters reclamp Current. It comes back into range only at the next SetStat
    /// or ModifyStat.
    /// </summary>
    public void SetStatMin(string theStat, float theAmount)
    {
        STATS[theStat]["Min"] = theAmount;
    }
	
    public void SetStatMax(string theStat, float theAmount)
    {
        STATS[theStat]["Max"] = theAmount;
    }
	
    public void ModifyStatMin(string theStat, float theAmount)
    {
        STATS[theStat]["Min"] += theAmount;
    }
	
    public void ModifyStatMax(string theStat, float theAmount)
    {
        STATS[theStat]["Max"] += theAmount;
    }

    /// <summary>
    /// Receives the actual clamped change, not the amount requested.
    /// </summary>
    public virtual void OnStatModified(string theStat, float byAmount)
    { }
	
	/* REUnit Events Handler */
    public override void OnInitialized()
    {
        base.OnInitialized();
        // The unit is registered here without a faction, and SetFaction adds the faction entry
        // later. Both rely on the ID that base.OnInitialized assigns first.
        REGame.GetGameInstanceObject().RegisterUnit(this, ID);
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
		// Removes the unit from both the general list and its faction list, including when Faction
		// is still None.
		REGame.GetGameInstanceObject().UnRegisterUnit(ID);
		REGame.GetGameInstanceObject().UnRegisterUnit(ID, Faction);
	}
	
    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }
}
