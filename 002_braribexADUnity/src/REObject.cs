/*
 * REObject
 * 
 * A general base class for Objects.
 * 
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class REObject : MonoBehaviour
{
	public string DisplayName;
	public string InternalName;
	
	[HideInInspector]
	public int ID;
	
	private Transform cachedTransform;
	private Renderer cachedRenderer;
	private Rigidbody cachedRigidbody;
	private Collider cachedCollider;

	public REObject()
	{

	}
	
	/* REObject static utility */
	public static REObject FindObjectWithName(string internalName)
	{
		// Scans the registry in order and returns the first object whose InternalName matches, or
		// null if none does.
		System.Collections.Generic.List<REObject> objects = REGame.GetGameInstanceObject().GetAllObjects();
		
		foreach(REObject obj in objects)
		{
			if(obj.InternalName == internalName)
			{
				return obj;
			}
		}
		
		return null;
	}
	
	public static System.Collections.Generic.List<REObject> FindAllObjectsWithName(string internalName)
	{
		System.Collections.Generic.List<REObject> returnValue = new System.Collections.Generic.List<REObject>();
		
		System.Collections.Generic.List<REObject> objects = REGame.GetGameInstanceObject().GetAllObjects();
		foreach(REObject obj in objects)
		{
			if(obj.InternalName == internalName)
			{
				returnValue.Add(obj);
			}
		}
		
		return returnValue;
	}
	
	public REObject GetRandomObject()
	{
		System.Collections.Generic.List<REObject> objects = REGame.GetGameInstanceObject().GetAllObjects();
		
		if(objects.Count > 0)
		{
			// Integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can
			// come up, this object included.
			return objects[UnityEngine.Random.Range(0, objects.Count)];
		}
		
		return null;
	}
	
	public REObject GetNearestObject()
	{
		REObject returnValue = null;
		
		System.Collections.Generic.List<REObject> objects = REGame.GetGameInstanceObject().GetAllObjects();
		
		if(objects.Count > 0)
		{
			// The pick is seeded with the first object and then replaced by the closest other
			// object. Because the test is <=, a tie goes to the later object. If only this object
			// is registered it stays the pick and is turned into null below.
			returnValue = objects[0];
			
			Vector3 diff = CachedTransform.position - returnValue.CachedTransform.position;
			float dist = diff.sqrMagnitude;
			float nearest = float.MaxValue;
			
			foreach(REObject h in objects)
			{
				if(h == this)
				{
					continue;
				}
				
				diff = CachedTransform.position - h.CachedTransform.position;
				dist = diff.sqrMagnitude;
				
				if(dist <= nearest)
				{
					nearest = dist;
					returnValue = h;
				}
			}
		}
		
		if(returnValue == this)
		{
			returnValue = null;
		}
		
		return returnValue;
	}
	
	public REObject GetNearestObject(float WithinRange)
	{
		REObject returnValue = null;
		
		System.Collections.Generic.List<REObject> objects = REGame.GetGameInstanceObject().GetAllObjects();
		
		if(objects.Count > 0)
		{
			Vector3 diff = new Vector3();
			float dist = 0f;
			// The search starts from the squared range, so only objects within WithinRange,
			// inclusive, qualify. The result is null if none do.
			float nearest = WithinRange * WithinRange;
			
			foreach(REObject h in objects)
			{
				if(h == this)
				{
					continue;
				}
				
				diff = CachedTransform.position - h.CachedTransform.position;
				dist = diff.sqrMagnitude;
				
				if(dist <= nearest)
				{
					nearest = dist;
					returnValue = h;
				}
			}
		}
		
		return returnValue;
	}
	
	public void DisableRenderers(Renderer[] renderers)
	{
		
	}
	
	public void EnableRenderers(Renderer[] renderers)
	{
		foreach(Renderer r in renderers)
		{
			// Null entries are skipped.
			if(r != null)
			{
				r.enabled = true;
			}
		}
	}
	
	/* REBase Event Handling */
	void Start()
	{
		// Unity's Start, OnDestroy and Update are routed to the virtual hooks, which subclasses
		// override and chain through base.
		OnInitialized();
	}	
	
	void OnDestroy()
	{
		OnDestroyed();
	}
	
	void Update()
	{	
		OnEnterFrame();
	}
	
	public virtual void OnInitialized()
	{
		REGame.Disabled = false;	// a new scene's objects start: the last scene's registry was disabled on unload
		// The returned ID is what OnDestroyed uses to unregister and what REUnit registers under.
		ID = REGame.GetGameInstanceObject().RegisterObject(this);
	}
	
	public virtual void OnDestroyed()
	{
		REGame.GetGameInstanceObject().UnRegisterObject(ID);
	}
	
	public virtual void OnEnterFrame()
	{}
	
	/* Cached Component Getters */
	public Transform CachedTransform
	{
		get
		{
			if(cachedTransform == null)
			{
				cachedTransform = GetComponent<Transform>();
			}	
			return cachedTransform;
		}
	}
	
	public Renderer CachedRenderer
	{
		// Tries MeshRenderer first, then SkinnedMeshRenderer. If neither is attached, the lookup
		// repeats on every access.
		get
		{
			if(cachedRenderer == null)
			{
				cachedRenderer = GetComponent<MeshRenderer>();
			}
			
			if(cachedRenderer == null)
			{
				cachedRenderer = GetComponent<SkinnedMeshRenderer>();
			}
			
			return cachedRenderer;
		}
	}
	
	public Rigidbody CachedRigidbody
	{
		get
		{
			if(cachedRigidbody == null)
			{
				cachedRigidbody = GetComponent<Rigidbody>();
			}
			return cachedRigidbody;
		}
	}
	
	public Collider CachedCollider
	{
		get
		{
			// The collider is looked up once and kept. While none is attached, every access
			// repeats the lookups.
			if(cachedCollider == null)
			{
				cachedCollider = GetComponent<Collider>();
			}
			
			if(cachedCollider == null)
			{
				cachedCollider = GetComponent<BoxCollider>();
			}
			
			if(cachedCollider == null)
			{
				cachedCollider = GetComponent<MeshCollider>();
			}
			
			return cachedCollider;
		}
	}
}
