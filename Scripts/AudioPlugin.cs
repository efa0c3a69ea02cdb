using UnityEngine;
using System;

public class AudioPlugin : MonoBehaviour {
	
	private Action<string> callback;
	private AndroidJavaObject androidPlugin;
	public void CallFromJS(string message) {
		Debug.Log ("CallFromJS called " + message);
		if (callback != null) {
			callback (message);
		}
	}
	
	public void Init(Action<string> cb = null) {
		callback = cb;

		// A new pick replaces the native player of the last one, so that one is released first.
		if (androidPlugin != null) androidPlugin.Call ("release");
		androidPlugin = new AndroidJavaObject ("com.telrato.unity.android.RORAudioPlugin");
		// The string is the game object name, so this component's object must be named
		// AudioPlugin.
		androidPlugin.Call ("pickAudio", "AudioPlugin");
	}

	public void Prepare() {
		androidPlugin.Call ("prepare");
	}
	/// <summary>
	/// Unity also calls a method named Start on its own once the component is enabled, not only
	/// when the caller does; before Init there is nothing to start.
	/// </summary>
	public void Start() {
		if (androidPlugin == null) return;
		androidPlugin.Call ("start");
	}
	
	public void Stop() {
		// Before Init there is no player to stop.
		if (androidPlugin == null) return;
		androidPlugin.Call ("stop");
	}
	public void Pause() {
		androidPlugin.Call ("pause");
	}
	public int GetDuration() {
		// Returns 0 until Init has created the plugin.
		return (androidPlugin != null) ? androidPlugin.Call<int> ("getDuration") : 0;
	}
	
	public void SeekTo(int msec) {
		androidPlugin.Call ("seekTo", msec);
	}
	void OnDestroy() {
		// Without Init there is no native player to release.
		if (androidPlugin == null) return;
		androidPlugin.Call ("release");
	}

}
