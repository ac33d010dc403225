/*
 * A lazily created singleton registry. It hands out increasing ids to REObjects and stores units
 * by caller-supplied ids, both in a global table and in per-faction tables. The Disabled flag
 * follows the component's enable state and stops a new instance from being made while disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class REGame : MonoBehaviour
{
	public static REGame GameInstance;

	public static int CollisionLayer = 8;
	public static int StaticObjectsLayer = 9;
	public static int InteractiveObjectsLayer = 10;
	public static int EffectsLayer = 11;
	public static int UILayer = 12;
	public static bool Disabled = false;
	private int GID = 0;
	private Dictionary<int, REObject> RegisteredObjects;
	private Dictionary<int, REUnit> RegisteredUnits;
	private Dictionary<string, Dictionary<int, REUnit>> RegisteredFactions;    

	/// <summary>
	/// Returns null if no instance exists while Disabled is set. Before creating, any GameObject
	/// already named "GameInstance" is destroyed.
	/// </summary>
	public static REGame GetGameInstanceObject()
	{
		if (GameInstance == null && !Disabled) {
			GameObject aPossibleInstance = GameObject.Find ("GameInstance");
			if (aPossibleInstance != null)
				Destroy (aPossibleInstance);

			GameObject aNewGameInstance = new GameObject ("GameInstance");
			REGame aGameScript = aNewGameInstance.AddComponent<REGame> ();
			aGameScript.Initialize ();
			GameInstance = aGameScript;
		}
		return GameInstance;
	}

    void OnDisable()
    {
        Disabled = true;
    }

    void OnEnable()
    {
        Disabled = false;
    }

    void OnDestroy()
    {
        Disabled = false;
    }

	/// <summary>
	/// Must run before any registration, since the dictionaries are created only here.
	/// GetGameInstanceObject calls it.
	/// </summary>
	public void Initialize()
	{
		GID = 0;
		RegisteredObjects = new Dictionary<int, REObject>(); 
		RegisteredUnits = new Dictionary<int, REUnit>(); 
		RegisteredFactions = new Dictionary<string, Dictionary<int, REUnit>>(); 
	}

	/// <summary>
	/// Returns a copy, so callers may change the list without touching the registry.
	/// </summary>
	public List<REObject> GetAllObjects()
	{
		return new List<REObject>( RegisteredObjects.Values );
	}

	/// <summary>
	/// The duplicate check scans all values. Ids start at 1 and are never reused, so the first two
	/// objects get 1 and 2, and removing 1 does not free it. A return of 0 signals an object that
	/// was already registered.
	/// </summary>
	public int RegisterObject ( REObject o )
	{
		// check not already in dictionary
		if ( !RegisteredObjects.ContainsValue( o ) ) {
			++GID;
			RegisteredObjects [GID] = o;
			return GID;
		} else
			Debug.LogWarning( "Attempted to Register Object: " + o.name + " which was already registered." );

		return 0;
	}

	public void UnRegisterObject ( int id ) {
		if ( RegisteredObjects.ContainsKey( id ) )
			RegisteredObjects.Remove( id );
	}

	public REObject GetObjectById ( int id )
	{
		if ( RegisteredObjects.ContainsKey( id ) )
			return RegisteredObjects[id];
		else
			return null;
	}

	public List<REUnit> GetAllUnits()
	{
		return new List<REUnit>( RegisteredUnits.Values );
	}

	/// <summary>
	/// An unknown faction gives an empty list, never null.
	/// </summary>
	public List<REUnit> GetAllUnits( string ofFaction )
	{
		if ( RegisteredFactions.ContainsKey( ofFaction ) ) 
			return new List<REUnit>( RegisteredFactions[ofFaction].Values );
		else
			return new List<REUnit>();
	}

	public REUnit GetUnitById ( int id )
	{
		if ( RegisteredUnits.ContainsKey( id ) )
			return RegisteredUnits[id];
		else
			return null;
	}

	public void RegisterFaction ( string theFaction ) {
		if ( !RegisteredFactions.ContainsKey( theFaction ) )
			RegisteredFactions.Add( theFaction, new Dictionary<int, REUnit>() );
	}

	/// <summary>
	/// The same id replaces the earlier unit. This overload writes only the global table and the
	/// faction overload only its own, so a unit needs both calls to appear in both.
	/// </summary>
	public void RegisterUnit ( REUnit o, int id ) {
		if ( RegisteredUnits.ContainsKey( id ) )
			RegisteredUnits[id] = o;
		else
			RegisteredUnits.Add( id, o );
	}

	public void RegisterUnit ( REUnit o, int id, string ofFaction ) {
		if ( !RegisteredFactions.ContainsKey( ofFaction ) )
            RegisterFaction( ofFaction );
        
        if ( RegisteredFactions[ofFaction].ContainsKey( id ) )
			RegisteredFactions[ofFaction][id] = o;
		else
			RegisteredFactions[ofFaction].Add( id, o );
	}

	public void UnRegisterUnit ( int id ) {
		if ( RegisteredUnits.ContainsKey( id ) )
			RegisteredUnits.Remove( id );
	}

	/// <summary>
	/// Unknown factions or ids are ignored silently.
	/// </summary>
	public void UnRegisterUnit ( int id, string ofFaction ) {
		if ( RegisteredFactions.ContainsKey( ofFaction ) )
			if ( RegisteredFactions[ofFaction].ContainsKey( id ) )
				RegisteredFactions[ofFaction].Remove( id );
	}
}
