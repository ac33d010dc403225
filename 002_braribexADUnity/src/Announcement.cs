/*
 * Holds one announcement's title, body text, date and author as public fields set by the
 * constructor.
 */
using UnityEngine;

public class Announcement {
	public string title;
	public string content;
	public System.DateTime date;
	public string author;
	
	public Announcement(string _title, string _content, System.DateTime _date, string _author){
		title = _title;
		content = _content;
		date = _date;
		author = _author;
	}
}
