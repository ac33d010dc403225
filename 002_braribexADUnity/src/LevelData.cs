/*
 * A plain record for one level: its index, name and challenge type, plus an optional first-time
 * display string and speedy time. The four constructors differ only in which optional values they
 * take, and any value not passed defaults to null or 0.
 */
using System;

public class LevelData
{
	public int Index;
	public string Name;
	public csGameManager.ChallengeTypes Challenge;
	public string FirstTimeDisplay;
	public float SpeedyTime;
	
	public LevelData( int index, string name, csGameManager.ChallengeTypes challenge )
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = null;
		SpeedyTime = 0f;
	}
	public LevelData( int index, string name, csGameManager.ChallengeTypes challenge, string firstTimeDisplay )
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = firstTimeDisplay;
		SpeedyTime = 0f;
	}
	/// <summary>
	/// This is the only overload that sets both optional values.
	/// </summary>
	public LevelData( int index, string name, csGameManager.ChallengeTypes challenge, string firstTimeDisplay, float speedyTime )
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = firstTimeDisplay;
		SpeedyTime = speedyTime;
	}
	public LevelData( int index, string name, csGameManager.ChallengeTypes challenge, float speedyTime )
	{
		Index = index;
		Name = name;
		Challenge = challenge;
		FirstTimeDisplay = null;
		SpeedyTime = speedyTime;
	}
}
