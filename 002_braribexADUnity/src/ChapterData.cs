/*
 * Holds one chapter's index, name, level list, GUI rectangles and NYI flag; neither constructor
 * sets Zone.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterData
{
	public int Index;
	public string Name;
	public string Zone;
	public List<LevelData> Levels;
	public Rect guiLogoRect;
	public Rect guiTextRect;
	public bool NYI;
	
	public ChapterData( int index, string name, List<LevelData> levels, Rect guilogorect, Rect guitextrect )
	{
		Index = index;
		Name = name;
		// Copies the elements into a new list so later changes to the caller's list do not alter
		// the chapter. A null levels argument throws in the foreach.
		Levels = new List<LevelData>();
		foreach( LevelData l in levels ) 
		{
			Levels.Add( l );	
		}
		guiLogoRect = guilogorect;
		guiTextRect  = guitextrect;
	}
	
	public ChapterData( int index, string name, List<LevelData> levels, Rect guilogorect, Rect guitextrect, bool nyi )
	{
		Index = index;
		Name = name;
		Levels = new List<LevelData>();
		foreach( LevelData l in levels ) 
		{
			Levels.Add( l );	
		}
		guiLogoRect = guilogorect;
		guiTextRect  = guitextrect;
		NYI = nyi;
	}
}
