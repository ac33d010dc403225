/*
 * Starts sprite animations and keeps them in a static list of active instances, each tagged with
 * an increasing integer ID. The first call that creates an animation or particle system runs
 * Initialize, which builds that list and a GameObject carrying an UpdatePump component.
 * InterpolateGUI picks an instance class by easing type, appends it and returns it so callers can
 * keep it or its ID. RemoveInterp pauses an instance before dropping it from the list.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Wherein lies magic.
/// 
/// This class is a wrapper for all the ways to interpolate GUI. Type of interp, type of modification, and the values are all specified.
/// 
/// I think it's okay pass the Vector3 start and end values over these classes since it's only done at GUI
/// time. If a class generates a lot of garbage, we'll fix it then. I don't think so though.
/// 
/// </summary>
public class SelrolinGUIInterpolation {
	
	public enum ModTypes {
		ALPHA,
		SCALE,
		POSITION
	};
	
	// to apply any effects to other interpolations, simply create a new enum case here and add
	// the conditional code in the appropriate classes.
	public enum InterpolationTypes{
		LINEAR,
		BOUNCE,
		ELASTIC,
		THUMP,
		SHORTTHUMP,
		EASEIN,
		EASEOUT,
		EASEINOUT,
	}
	
	public static List<SelrolinGUIInterpolationInstance> ActiveInterps;
	public static bool		Initialized = false;
	public static int CID;
	public static GameObject GUIUpdatePump; // hacky solution to ensure Update function
	public static UpdatePump Pump; // placed here so we don't have to call GetComponent() all the time. 
	
	public static SelrolinGUIInterpolationInstance InterpolateGUI(Sprite 	theSprite, ModTypes 			modType, InterpolationTypes	interpType, Vector3 		start, Vector3 		end, float 	theDuration)
	{

		if (!Initialized)
			Initialize();

		if (theSprite != null)
		{
			// Incremented before construction, so the first instance after Initialize gets ID 1; a
			// null sprite never reaches here and uses no ID.
			CID++;
			
			switch (interpType)
			{
			case InterpolationTypes.BOUNCE:
				ActiveInterps.Add(new SelrolinGUIInterpolationBounce(CID, theSprite, modType, start, end, theDuration));
				break;
				
			case InterpolationTypes.ELASTIC:
				ActiveInterps.Add(new SelrolinGUIInterpolationElastic(CID, theSprite, modType, start, end, theDuration));
				break;
				
			case InterpolationTypes.THUMP:
				ActiveInterps.Add(new SelrolinGUIInterpolationThump(CID, theSprite, modType, start, end, theDuration));
				break;
				
			case InterpolationTypes.SHORTTHUMP:
				ActiveInterps.Add(new SelrolinGUIInterpolationShortThump(CID, theSprite, modType, start, end, theDuration));
				break;
				
			// LINEAR, EASEIN, EASEOUT and EASEINOUT land here, passing interpType on to the base
			// instance class.
			default:
				ActiveInterps.Add(new SelrolinGUIInterpolationInstance(CID, theSprite, modType, interpType, start, end, theDuration));
				break;
			}
			// Add appends, so the last element is the instance just created.
			return ActiveInterps[ActiveInterps.Count - 1];
		}
		
		Debug.Log("The Sprite you're trying to animate doesn't exist.");
		
		return null;
	}
	
	public static void Initialize()
	{
		Initialized 	= true;
		CID				= 0;
		ActiveInterps 	= new List<SelrolinGUIInterpolationInstance>();
		// Each call makes a new GameObject and resets CID and the list.
		GUIUpdatePump	= new GameObject("GUIUpdatePump");
		Pump			= GUIUpdatePump.AddComponent<UpdatePump>();
	}
	
	public static void RemoveInterp(int id)
	{
		foreach (SelrolinGUIInterpolationInstance i in ActiveInterps)
		{
			if (i.ID == id)
			{
				i.Pause();
				// The break right after Remove stops the foreach before it steps on, since going
				// on over a changed List throws; only the first matching ID goes.
				ActiveInterps.Remove(i);
				break;
			}
		}
	}
	
	public static void RemoveInterp(SelrolinGUIInterpolationInstance i)
	{
		i.Pause();
		ActiveInterps.Remove(i);
	}
	
	public static SelrolinParticle2dSystem CreateParticleSystem(Material atlas, Rect textureCoord, int layer)
	{
		if (!Initialized)
			Initialize();
                    
		return new SelrolinParticle2dSystem(atlas, textureCoord, layer);
	}
}
