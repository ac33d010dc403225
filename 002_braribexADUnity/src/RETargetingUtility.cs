/*
 * Static lookups over the game's live object and unit lists. Every query calls
 * REGame.GetGameInstanceObject() afresh and scans GetAllObjects or GetAllUnits, optionally
 * filtered by faction, from front to back. Results therefore follow that list's order and reflect
 * the state at the moment of the call. Finders return the first match or null, and the FindAll
 * variants return a new list that is empty when nothing matches. The filter and sort helpers take
 * any unit list, skip null entries and build a new list, leaving the input untouched, so they can
 * be chained.
 */
using System.Collections.Generic;
using UnityEngine;

public class RETargetingUtility {

	#region REObjects
    /// <summary>
    /// Returns the first object in list order whose InternalName equals the argument under C#'s
    /// ordinal, case-sensitive string equality; later duplicates are never reached.
    /// </summary>
    public static REObject FindObjectWithName(string internalName)
    {

        List<REObject> allObjects =  REGame.GetGameInstanceObject().GetAllObjects();

        foreach (var theObject in allObjects)
        {
            if(theObject.InternalName == internalName)
            {
                return theObject;
            }
        }

        return null;

    }
    
    /// <summary>
    /// Collects every match in list order, so all duplicates of a name appear; no match yields an
    /// empty list, never null.
    /// </summary>
    public static List<REObject> FindAllObjectsWithName(string internalName)
    {
        List<REObject> foundObjects = new List<REObject>();
        List<REObject> allObjects =  REGame.GetGameInstanceObject().GetAllObjects();

        foreach (var theObject in allObjects)
        {
            if(theObject.InternalName == internalName)
            {
                foundObjects.Add(theObject);
            }
        }
        
        return foundObjects;

    }

    public static REObject GetRandomObject()
    {     
        List<REObject> allObjects =  REGame.GetGameInstanceObject().GetAllObjects();

        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Count-1; an empty list returns null instead.
        if(allObjects.Count > 0)
            return allObjects[Random.Range(0, allObjects.Count)];
        return null;

    }

    /// <summary>
    /// Seeds the best candidate with the first object, so a non-empty list always yields an object
    /// however far away it is. The loop revisits that first object, and because the test is &lt;=,
    /// a later object at equal distance replaces an earlier one: with squared distances 4, 9 and 4,
    /// the third object is returned.
    /// </summary>
    public static REObject GetNearestObject(Vector3 source)
    {
        REObject theObject = null;
        List<REObject> allObjects =  REGame.GetGameInstanceObject().GetAllObjects();

        if (allObjects.Count > 0)
        {
            theObject = allObjects[0];

          	Vector3 deltaVector = source - theObject.CachedTransform.position;

			float sqrDist = deltaVector.sqrMagnitude;
			
			float minSqrDist = sqrDist;
			
            foreach (var theObject1 in allObjects)
            {

	          	deltaVector = source - theObject1.CachedTransform.position;
				sqrDist = deltaVector.sqrMagnitude;
				
				if( sqrDist <= minSqrDist)
				{
					minSqrDist = sqrDist;
					theObject = theObject1;
				}
            }
        }
        
        
        return theObject;
    }

    /// <summary>
    /// Seeds the minimum with the squared range instead of a real object, so only objects no
    /// farther than WithinRange can win. Example: WithinRange 5 gives 25; an object at distance 6
    /// (36) is ignored, one at 4 (16) wins and lowers the bar to 16, and one exactly at 5 would
    /// count because the test is inclusive. Returns null when nothing qualifies. Because the range
    /// is squared, a negative value behaves like its absolute value.
    /// </summary>
    public static REObject GetNearestObject(Vector3 source, float WithinRange)
    {
        REObject theObject = null;
        List<REObject> allObjects =  REGame.GetGameInstanceObject().GetAllObjects();

        if (allObjects.Count > 0)
        {

			Vector3 deltaVector = new Vector3();
			
			float sqrDist = 0;
			
			float minSqrDist = WithinRange * WithinRange;
			
            foreach (var theObject1 in allObjects)
            {

	          	deltaVector = source - theObject1.CachedTransform.position;
				sqrDist = deltaVector.sqrMagnitude;
				
				if( sqrDist <= minSqrDist)
				{
					minSqrDist = sqrDist;
					theObject = theObject1;
				}
            }
        }
        
        
        return theObject;
    }
    #endregion
    
	#region REUnits
    /// <summary>
    /// The same first-match scan as FindObjectWithName, run over units.
    /// </summary>
    public static REUnit FindUnitWithName(string internalName)
    {

        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        foreach (var theUnit in allUnits)
        {
            if(theUnit.InternalName == internalName)
            {
                return theUnit;
            }
        }

        return null;

    }

    /// <summary>
    /// GetAllUnits applies the faction filter before the name test, so only units of ofFaction are
    /// searched.
    /// </summary>
    public static REUnit FindUnitWithName(string internalName, string ofFaction)
    {

        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits( ofFaction );

        foreach (var theUnit in allUnits)
        {
            if(theUnit.InternalName == internalName)
            {
                return theUnit;
            }
        }

        return null;

    }
    
    public static List<REUnit> FindAllUnitsWithName(string internalName)
    {
        List<REUnit> foundUnits = new List<REUnit>();
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        foreach (var theUnit in allUnits)
        {
            if(theUnit.InternalName == internalName)
            {
                foundUnits.Add(theUnit);
            }
        }
        
        return foundUnits;

    }

    /// <summary>
    /// Every unit of ofFaction with that InternalName, in list order; empty when none match.
    /// </summary>
    public static List<REUnit> FindAllUnitsWithName(string internalName, string ofFaction)
    {
        List<REUnit> foundUnits = new List<REUnit>();
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits( ofFaction );

        foreach (var theUnit in allUnits)
        {
            if(theUnit.InternalName == internalName)
            {
                foundUnits.Add(theUnit);
            }
        }
        
        return foundUnits;

    }

    /// <summary>
    /// Matches on UnitType rather than InternalName and returns the first unit of that type in list
    /// order, or null.
    /// </summary>
    public static REUnit FindUnitOfType(string theType)
    {

        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        foreach (var theUnit in allUnits)
        {
            if(theUnit.UnitType == theType)
            {
                return theUnit;
            }
        }

        return null;

    }

    public static REUnit FindUnitOfType(string theType, string ofFaction)
    {

        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits( ofFaction );

        foreach (var theUnit in allUnits)
        {
            if(theUnit.UnitType == theType)
            {
                return theUnit;
            }
        }

        return null;

    }
    
    /// <summary>
    /// Every unit whose UnitType equals theType, in list order; empty when none match.
    /// </summary>
    public static List<REUnit> FindAllUnitsOfType(string theType)
    {
        List<REUnit> foundUnits = new List<REUnit>();
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        foreach (var theUnit in allUnits)
        {
            if(theUnit.UnitType == theType)
            {
                foundUnits.Add(theUnit);
            }
        }
        
        return foundUnits;

    }

    public static List<REUnit> FindAllUnitsOfType(string theType, string ofFaction)
    {
        List<REUnit> foundUnits = new List<REUnit>();
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits( ofFaction );

        foreach (var theUnit in allUnits)
        {
            if(theUnit.UnitType == theType)
            {
                foundUnits.Add(theUnit);
            }
        }
        
        return foundUnits;

    }

    /// <summary>
    /// A uniform pick over all units; null only when there are none.
    /// </summary>
    public static REUnit GetRandomUnit()
    {
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        if(allUnits.Count > 0)
            return allUnits[Random.Range(0, allUnits.Count)];
        return null;

    }

    /// <summary>
    /// The same pick restricted to ofFaction; null when that faction's list is empty.
    /// </summary>
    public static REUnit GetRandomUnit(string ofFaction)
    {
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits( ofFaction );

        if(allUnits.Count > 0)
            return allUnits[Random.Range(0, allUnits.Count)];
        return null;

    }

    /// <summary>
    /// Uses the same seeding and tie rule as GetNearestObject: a non-empty list always returns a
    /// unit, and ties go to the later unit.
    /// </summary>
    public static REUnit GetNearestUnit(Vector3 source)
    {
        REUnit theUnit = null;
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        if (allUnits.Count > 0)
        {
            theUnit = allUnits[0];

          	Vector3 deltaVector = source - theUnit.CachedTransform.position;

			float sqrDist = deltaVector.sqrMagnitude;
			
			float minSqrDist = sqrDist;
			
            foreach (var theUnit1 in allUnits)
            {

	          	deltaVector = source - theUnit1.CachedTransform.position;
				sqrDist = deltaVector.sqrMagnitude;
				
				if( sqrDist <= minSqrDist)
				{
					minSqrDist = sqrDist;
					theUnit = theUnit1;
				}
            }
        }
        
        
        return theUnit;
    }

    /// <summary>
    /// Searches only units of ofFaction and returns null when that list is empty.
    /// </summary>
    public static REUnit GetNearestUnit(Vector3 source, string ofFaction)
    {
        REUnit theUnit = null;
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits( ofFaction );

        if (allUnits.Count > 0)
        {
            theUnit = allUnits[0];

          	Vector3 deltaVector = source - theUnit.CachedTransform.position;

			float sqrDist = deltaVector.sqrMagnitude;
			
			float minSqrDist = sqrDist;
			
            foreach (var theUnit1 in allUnits)
            {

	          	deltaVector = source - theUnit1.CachedTransform.position;
				sqrDist = deltaVector.sqrMagnitude;
				
				if( sqrDist <= minSqrDist)
				{
					minSqrDist = sqrDist;
					theUnit = theUnit1;
				}
            }
        }
        
        
        return theUnit;
    }

    /// <summary>
    /// Range-limited like GetNearestObject(source, WithinRange): the bar starts at WithinRange
    /// squared, and a unit exactly on the range still counts.
    /// </summary>
    public static REUnit GetNearestUnit(Vector3 source, float WithinRange)
    {
        REUnit theUnit = null;
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits();

        if (allUnits.Count > 0)
        {

			Vector3 deltaVector = new Vector3();
			
			float sqrDist = 0;
			
			float minSqrDist = WithinRange * WithinRange;
			
            foreach (var theUnit1 in allUnits)
            {

	          	deltaVector = source - theUnit1.CachedTransform.position;
				sqrDist = deltaVector.sqrMagnitude;
				
				if( sqrDist <= minSqrDist)
				{
					minSqrDist = sqrDist;
					theUnit = theUnit1;
				}
            }
        }
        
        
        return theUnit;
    }

    /// <summary>
    /// Combines the faction filter with the inclusive range limit; returns null when no unit of
    /// that faction lies within range.
    /// </summary>
    public static REUnit GetNearestUnit(Vector3 source, string ofFaction, float WithinRange)
    {
        REUnit theUnit = null;
        List<REUnit> allUnits =  REGame.GetGameInstanceObject().GetAllUnits(ofFaction);

        if (allUnits.Count > 0)
        {

			Vector3 deltaVector = new Vector3();
			
			float sqrDist = 0;
			
			float minSqrDist = WithinRange * WithinRange;
			
            foreach (var theUnit1 in allUnits)
            {

	          	deltaVector = source - theUnit1.CachedTransform.position;
				sqrDist = deltaVector.sqrMagnitude;
				
				if( sqrDist <= minSqrDist)
				{
					minSqrDist = sqrDist;
					theUnit = theUnit1;
				}
            }
        }
        
        
        return theUnit;
    }

	#endregion
	
	#region List of Units Filters
	
	/// <summary>
	/// Keeps units whose Faction equals theFaction exactly, preserving order.
	/// </summary>
	public static List<REUnit> UnitsOfFaction(List<REUnit> theList, string theFaction)
	{
	
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null && theUnit.Faction == theFaction)
				newUnitList.Add(theUnit);
		}
		
		return newUnitList;
	}
	
	/// <summary>
	/// The complement of UnitsOfFaction, except that null entries are dropped from both results.
	/// </summary>
	public static List<REUnit> UnitsNotOfFaction(List<REUnit> theList, string theFaction)
	{
	
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null && theUnit.Faction != theFaction)
				newUnitList.Add(theUnit);
		}
		
		return newUnitList;
	}
	
	/// <summary>
	/// Uses strict &lt; against the squared range, so a unit exactly at theRange is excluded here.
	/// UnitsBeyondRange uses strict &gt;, so it excludes that unit too. Example: theRange 3 gives
	/// 9; units at squared distances 8, 9 and 10 land in Within, neither and Beyond respectively.
	/// </summary>
	public static List<REUnit> UnitsWithinRange(List<REUnit> theList, Vector3 source, float theRange)
	{
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null)
			{
            	
	          	if( (source - theUnit.CachedTransform.position).sqrMagnitude < theRange * theRange)
					newUnitList.Add(theUnit);
			}
		}
		
		return newUnitList;
	}
	
	public static List<REUnit> UnitsBeyondRange(List<REUnit> theList, Vector3 source, float theRange)
	{
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null)
			{
            	
	          	if( (source - theUnit.CachedTransform.position).sqrMagnitude > theRange * theRange)
					newUnitList.Add(theUnit);
			}
		}
		
		return newUnitList;
	}
	
	/// <summary>
	/// Compares the raw GetStat(theStat, "Current") value directly with theAmount. No percentage is
	/// computed here, so theAmount must be on whatever scale GetStat returns.
	/// </summary>
	public static List<REUnit> UnitsWithStatLessThanPercent(List<REUnit> theList, string theStat, float theAmount)
	{
		
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null && theUnit.GetStat(theStat, "Current") < theAmount)
				newUnitList.Add(theUnit);
		}
		
		return newUnitList;
	}

	/// <summary>
	/// Strict &gt;, so a unit whose current value equals theAmount is left out, as it is in the
	/// less-than filter.
	/// </summary>
	public static List<REUnit> UnitsWithStatGreaterThanPercent(List<REUnit> theList, string theStat, float theAmount)
	{
		
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null && theUnit.GetStat(theStat, "Current") > theAmount)
				newUnitList.Add(theUnit);
		}
		
		return newUnitList;
	}
	
	/// <summary>
	/// Exact float equality, so a current value of 49.999 does not match 50.
	/// </summary>
	public static List<REUnit> UnitsWithStatEqualToPercent(	List<REUnit> theList, string theStat, float theAmount)
	{
		
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{
			if(theUnit != null && theUnit.GetStat(theStat, "Current") == theAmount)
				newUnitList.Add(theUnit);
		}
		
		return newUnitList;
	}

	/// <summary>
	/// Insertion sort into a new list, nearest first. Each unit goes before the first entry that is
	/// strictly farther, so units at equal distance keep their input order. The work grows with the
	/// square of the list length.
	/// </summary>
	public static List<REUnit> SortByDistance(List<REUnit> theList, Vector3 source)
	{
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{	
			// Skip it if null for whatever f'in reason
			if (theUnit != null)
			{			
				// Just add it if it's empty
				if( newUnitList.Count == 0)
				{
					newUnitList.Add(theUnit);
				}else
				{
					// i is declared outside the loop so its final value shows whether a break
					// happened. After an Insert the count has grown past i, so the append below
					// cannot also fire. Example: squared distances 25, 4 and 64 give [25], then 4
					// is inserted at 0 for [4,25], then 64 beats neither entry, i reaches 2 and it
					// is appended: [4,25,64].
					int i = 0;
					
					// Go through the existing list and see if we find a match that is closer then insert
					for( i = 0; i < newUnitList.Count; i++)
					{
						if( (source - theUnit.CachedTransform.position).sqrMagnitude < (source - newUnitList[i].CachedTransform.position).sqrMagnitude)
						{
							newUnitList.Insert(i, theUnit);
							break;
						}
					}
					
					// This unit is further out than all of the units in the list, so just add it at the end :)
					if( i == newUnitList.Count)
					{
						newUnitList.Add(theUnit);
					}
					
				}
			}
		}
		return newUnitList;
	}
	
	/// <summary>
	/// Uses the same insertion scheme ordered by current stat value, lowest first; equal values
	/// keep their input order.
	/// </summary>
	public static List<REUnit> SortByStatValue(List<REUnit> theList, string theStat)
	{
		List<REUnit> newUnitList = new List<REUnit>();
		
		foreach (var theUnit in theList)
		{	
			// Skip it if null for whatever f'in reason
			if (theUnit != null)
			{			
				// Just add it if it's empty
				if( newUnitList.Count == 0)
				{
					newUnitList.Add(theUnit);
				}else
				{
					int i = 0;
					
					// Go through the existing list and see if we find a unit with a higher stat value then insert
					for( i = 0; i < newUnitList.Count; i++)
					{
						// GetStat is re-read for both units on every comparison rather than
						// cached.
						if(theUnit.GetStat(theStat, "Current") < newUnitList[i].GetStat(theStat, "Current"))
						{
							newUnitList.Insert(i, theUnit);
							break;
						}
					}
					
					// This unit's stat is not lower than any in the list, so just add it at the end :)
					if( i == newUnitList.Count)
					{
						newUnitList.Add(theUnit);
					}
					
				}
			}
		}
		return newUnitList;

	}

	
	#endregion
}
