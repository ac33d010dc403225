/*
 * Holds one zone's index, name, chapters and background rect; the constructor copies the chapters
 * into a new list, so later changes to the caller's list leave it unchanged.
 */
using UnityEngine;

public class ZoneData
{
	public int Index;
    public string Name;
    public System.Collections.Generic.List<ChapterData> Chapters;
	public Rect guiBackgroundRect;
	
	public ZoneData(int index, string name, System.Collections.Generic.List<ChapterData> chapters, Rect guibackgroundrect)
	{
		Index = index;
        Name = name;
        Chapters = new System.Collections.Generic.List<ChapterData>();
        foreach (ChapterData c in chapters)
        {
            Chapters.Add(c);
        }
		
		guiBackgroundRect = guibackgroundrect;
    }
}
