/*
 * Shows memory use, frame rate and recent log messages in a GUIText found at Debug/Text, rebuilt
 * every frame. Awake registers a log callback that keeps the last ten non-warning messages in a
 * static queue. Update joins the output of each enabled section. debugAdmit and debugDelegate are
 * matched by index, so each flag switches the section at the same position.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using System.Collections.Generic;

public class ScreenDebug : MonoBehaviour {
	[Serializable]
	public class DebugAdmit {
		public string name;
		public bool admit;

		public DebugAdmit(string name, bool admit) {
			this.name = name;
			this.admit = admit;
		}
	}
	public DebugAdmit[] debugAdmit = new DebugAdmit[]{
		new DebugAdmit("DebugMemory", true),
		new DebugAdmit("DebugFramesPerSecond", true),
		new DebugAdmit("DebugLog", true),
	};

	/// <summary>
	/// DrawDebug loops over this array's length, so debugAdmit needs at least as many entries as
	/// this array has.
	/// </summary>
	private readonly ObveZa.MonoBehaviour.Profiler.DrawScreen[] debugDelegate = new ObveZa.MonoBehaviour.Profiler.DrawScreen[]{DebugMemory, DebugFramesPerSecond, DebugLog};

	private GUIText guiText;

	private const float INTERVAL = 0.5f;
	
	private static float frameRate = 0;
	private static float time = 0;
	private static int frame = 0;
	private static float oldTime = 0;

	private void Awake() {
		Application.RegisterLogCallback(DebugLogHandler);
	}
	
	// Use this for initialization
	void Start () {
		guiText = GameObject.Find("Debug/Text").GetComponent<GUIText>();
	}

	// Update is called once per frame
	void Update () {
		DrawDebug();
	}

	private void DrawDebug() {
		guiText.text = string.Empty;

		StringBuilder debugSb = new StringBuilder();
		for(int i = 0; i < debugDelegate.Length; i++) {
			if(debugAdmit[i].admit) {
				debugSb.Append(debugDelegate[i]());
			}
		}
		guiText.text = debugSb.ToString();
	}
	
	private static string DebugMemory() {
		// usedHeapSize is in bytes and is divided by 1048576 as an integer, so 5,767,168 bytes
		// shows as 5; systemMemorySize is already in megabytes.
		return new StringBuilder().Append(
					"Memory : ").Append((Profiler.usedHeapSize / 1048576).ToString()).Append(" / ").Append(
					SystemInfo.systemMemorySize).Append(" MB").Append("\n").ToString();
	}
	
	private static string DebugFramesPerSecond() {
		frame++;
		
		// Counts frames since the last sample. Once at least INTERVAL seconds have passed, the
		// rate is frames over elapsed time (30 frames in 0.5 s gives 60) and the counters restart.
		// Between samples the previous rate is shown.
		time = Time.realtimeSinceStartup - oldTime;
		
		if(time >= INTERVAL) {
			frameRate = frame / time;
			oldTime = Time.realtimeSinceStartup;
			frame = 0;
			
			return new StringBuilder().Append(
						"FPS : ").Append(frameRate.ToString()).Append("\n").ToString();
		}
		else {
			return new StringBuilder().Append(
						"FPS : ").Append(frameRate.ToString()).Append("\n").ToString();
		}
	}

	private const int MAX_LOG_QUEUE = 10;
	private static Queue logQueue;
	private static IEnumerator logIEnum;
	
	private static string DebugLog() {
		if(logQueue == null) {
			logQueue = new Queue();
		}
		
		StringBuilder debugLogSb = new StringBuilder();
		// Messages come out oldest first.
		logIEnum = logQueue.GetEnumerator();
		while(logIEnum.MoveNext()) {
			debugLogSb.Append(logIEnum.Current.ToString());
		}
		return debugLogSb.ToString();
	}
	
	private void DebugLogHandler(string condition, string stackTrace, LogType type) {
		// Warnings are dropped; errors, asserts, exceptions and plain logs are queued.
		if(type == LogType.Warning) {
			return ;
		}
		
		if(logQueue == null) {
			logQueue = new Queue();
		}
		// Removes the oldest entry before adding, so at most MAX_LOG_QUEUE lines are kept.
		if(logQueue.Count >= MAX_LOG_QUEUE) {
			logQueue.Dequeue();
		}
		logQueue.Enqueue(new StringBuilder().Append(type.ToString()).Append(" : ").Append(condition).Append("\n").ToString());
	}
}
