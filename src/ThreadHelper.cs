/*
 * Lets other threads queue actions that Update runs on the main thread. Each frame it drains every
 * pending action, under a lock it shares with runOnMainThread.
 */
using System;
using System.Collections;
using UnityEngine;

public class ThreadHelper : MonoBehaviour {
    public static ThreadHelper instance {
        get { return _instance; }
    }
    private static ThreadHelper _instance;

    private Queue _queue;

    private void Start() {
        // instance stays null and the queue does not exist until Start has run.
        _instance = this;
        _queue = new Queue();
    }

    private void Update() {
        lock (_queue) {
            while (_queue.Count > 0) {
                var action = (Action)_queue.Dequeue();
                action();
            }
        }
    }

    public void runOnMainThread(Action action) {
        lock (_queue) {
            _queue.Enqueue(action);
        }
    }
}
