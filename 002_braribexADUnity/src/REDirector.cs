/*
 * REDirector
 * 
 * The REDirector sends activate messages to its REActors.
 * 
 */
using UnityEngine;

using System.Collections.Generic;


public class REDirector : REActor
{
	public List<REActor> Actors;
	public bool RequiresConductor;
	private bool ConductionReady;

	public REDirector()
	{

	}
	
	/// <summary>
	/// With RequiresConductor set, each activation flips ConductionReady, so activations alternate.
	/// ConductionReady starts true after OnInitialized; the first activation flips it to false and
	/// forwards nothing, and the second flips it back and forwards to every actor.
	/// </summary>
	public override void OnActivate (GameObject source)
	{
		base.OnActivate (source);
		if(RequiresConductor)
			ConductionReady = !ConductionReady;
		
		if(ConductionReady)
		{
			foreach(REActor actor in Actors)
				actor.Activate(source);
		}
	}
	
	public override void OnInitialized()
	{
		base.OnInitialized();
		ConductionReady = true;
	}
				
	public override void OnDestroyed()
	{
		base.OnDestroyed();
	}
	
	public override void OnEnterFrame()
	{
		base.OnEnterFrame();
}
}
