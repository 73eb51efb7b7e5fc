/*
 * Joins messages given to the static Write into one newline-separated string and draws it
 * full-screen with a Clear button that empties it.
 */
using UnityEngine;
using System;
public class DebugMessages : Singleton<DebugMessages>
{
	static string logMessage;
	public static bool printToScreen=true;
	public static void Write(System.Object message)
	{
		if(printToScreen)
			logMessage = logMessage + "\n" + message.ToString();
	}
	
	void OnGUI()
	{
		if(printToScreen && logMessage!=null)
		{
			GUI.Label(new Rect(0,0,Screen.width,Screen.height),logMessage);
			
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-100,100,100),"Clear"))
			{
				logMessage=null;
			}
		}
	}
}
