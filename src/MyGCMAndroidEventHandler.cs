/*
 * Logs each incoming message event in debug builds, then passes its payload to a new
 * GCMAndroidManager for handling.
 */
using System;
using UnityEngine;


[Serializable]
public class MyGCMAndroidEventHandler : GCMAndroidEventListener
{
	public override void onMessageEvent(string param)
	{
		if (Debug.isDebugBuild) Debug.Log("onMessageEvent: " + param);
		new GCMAndroidManager().getGCMMessage(param);
	}
}
