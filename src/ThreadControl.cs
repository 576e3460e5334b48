using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs work queued from the network thread on the main thread, in Update.
/// </summary>
public class ThreadControl : MonoBehaviour {

	private static readonly Queue<Action> actions = new Queue<Action> ();

	public static void QueueOnMainThread (Action action) {
		lock (actions) {
			actions.Enqueue (action);
		}
	}

	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		while (true) {
			Action action;
			lock (actions) {
				if (actions.Count == 0) {
					return;
				}
				action = actions.Dequeue ();
			}
			action ();
		}
	}
}
