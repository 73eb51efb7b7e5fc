using UnityEngine;
using System.Collections.Generic;
using System;

public class DeviceChecking : MonoBehaviour
{
	void Awake ()
	{
	}
	
	/// <summary>
	/// Check Graphics Processing Capability of the device
	/// </summary>
	/// <returns><c>true</c>, if can run was Graphicsed, <c>false</c> otherwise.</returns>
	public static bool GPUCapability ()
	{
		bool result = false;
		result = false;
		
		// The last digit group in the device name is used, for example 540 from a name ending in
		// "540".
		int gpuGrade = GetNumberFromString (SystemInfo.graphicsDeviceName);
		
		// Consoles and desktops pass regardless of vendor or number.
		if (SystemInfo.deviceType == DeviceType.Console || SystemInfo.deviceType == DeviceType.Desktop) {
			return true;
		}
		if (SystemInfo.graphicsDeviceVendor.IndexOf("Imagination") >= 0) {
			// Each vendor has its own threshold; the test is strictly greater, so a grade equal to
			// it fails.
			result = gpuGrade > 540;
		}		
		else if (SystemInfo.graphicsDeviceVendor.IndexOf("Qualcom") >= 0) {
			result = gpuGrade > 205;
		}
		else if (SystemInfo.graphicsDeviceVendor.IndexOf("ARM") >= 0) {
			result = gpuGrade > 300;
		}
		
		else if (SystemInfo.graphicsDeviceVendor.IndexOf("Broadcom") >= 0) {
			result = gpuGrade > 2763;
		} else if (SystemInfo.graphicsDeviceVendor.IndexOf("NVIDIA") >= 0) {
			result = true;
		} else
			result = false;
		return result;
	}

	//http://forum.unity3d.com/threads/answer-for-devices-low-memory.373262/
	private int GetGrade ()
	{
		// Memory in megabytes sets the base grade; exactly 400, 550 or 1024 match no band and stay
		// 0.
		int grade = 0;
		if (SystemInfo.systemMemorySize > 1024) {
			grade = 10;
		}
		if (SystemInfo.systemMemorySize < 400) {
			grade = -10;
		}

		if (SystemInfo.systemMemorySize > 400 && SystemInfo.systemMemorySize < 550) {
			grade = 2;
		}

		if (SystemInfo.systemMemorySize > 550 && SystemInfo.systemMemorySize < 1024) {
			grade = 4;
		}

		if (SystemInfo.npotSupport != NPOTSupport.Full) {
			grade++;
		}
		// Two cores add nothing, each extra core adds one.
		grade += SystemInfo.processorCount - 2;

		//get system sdk version
		int apiVersion = getAPIFromString (SystemInfo.operatingSystem);
		//if is less then 10 is older then Android 2.3.3 then can't be grade 10
		if (apiVersion < 10) {
			grade -= 2;
		}

		if (apiVersion > 15) {
			// For example API 19 adds 5; API 15 or less adds nothing here.
			grade += apiVersion - 14;
		}

		return grade;
	}
	//Use this to extract the API version
	//ex: SystemInfo.operatingSystem="Android OS 4.4.2 / API-19 (KOT49H/A910FXXEQK4), 1024MB" the return value will be 19
	private int getAPIFromString(string operatingSystem)
	{
		int apiIndex =operatingSystem.IndexOf("API-");
		if(apiIndex==-1)
		{
			return -1;
		}		
		// Takes exactly two characters after "API-", so a one-digit level followed by a non-digit
		// fails to parse and yields -1.
		string apiDigits = operatingSystem.Substring(apiIndex+4,2);
		int number = 0;
        bool isNumber = int.TryParse(apiDigits, out number);
        if (isNumber)
        {
            return number;
        }
        return -1;		
	}
	/// <summary>
	/// Gets the number from string.
	/// </summary>
	/// <returns>The number from string.</returns>
	/// <param name="stringToParse">String to parse.</param>
	private static int GetNumberFromString (string stringToParse)
	{
		//std int convert
		int number = 0;
		//list of strings where to store the extracted numbers
		List<string> strArray=new List<string>();
		//string to remove all the whitespaces and non digits looking character
		int crtStrArrayIndex=0;
		bool beggining=false;
		for (int i=0;i<stringToParse.Length;i++) {
			
			if(Char.IsDigit(stringToParse[i]))
			{
				if(beggining)
				{
					strArray[crtStrArrayIndex]=strArray[crtStrArrayIndex]+stringToParse[i];
				}
				else
				{
					strArray.Add((stringToParse[i]).ToString());
					beggining=true;
				}
			}
			else
			{
				if(beggining)
				{
					crtStrArrayIndex++;
					beggining=false;
				}
			}
		}
		
		// Each group overwrites the last, so only the final number survives; with no digits the
		// result is 0.
		for( int i=0;i<strArray.Count;i++)
		{
			int.TryParse(strArray[i],out number);
		}
		return number;
	}
}
