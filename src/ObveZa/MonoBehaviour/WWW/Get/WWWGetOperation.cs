/*
 * Describes one GET request: the url, the WWW request, the callback lists, the mode and the
 * completion flag. The constructor keeps each given callback in its own list and stores nothing
 * when manager or url is missing. Start then sets mode to Connect, opens the request and hands it
 * to the manager's coroutine, which makes all later state changes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ObveZa.Basic;

namespace ObveZa.MonoBehaviour.WWW.Get {
	public class WWWGetOperation {
		public UnityEngine.WWW www = null;
		public string url = null;
		public Mode mode = Mode.None;
		public List<Action> success = null;
		public List<Action> failure = null;
		public bool isComplete = false;

		public enum Mode {
			None,
			Connect,
			Success,
			Failure
		};

		private WWWGetManager manager = null;

		public WWWGetOperation (WWWGetManager manager, string url, Action success, Action failure) {
			if(manager == null) {
				Debug.Log("GetManagerの参照がありません。");
				return;
			}
			if(string.IsNullOrEmpty(url)) {
				Debug.Log("urlが設定されていません。");
				return;
			}

			this.manager = manager;
			this.url = url;

			if(success != null) {
				this.success = new List<Action>();
				this.success.Add(success);
			}
			if(failure != null) {
				this.failure = new List<Action>();
				this.failure.Add(failure);
			}
		}

		public void Start() {
			if(manager == null) {
				Debug.Log("GetManagerの参照がありません。");
				return;
			}

			mode = Mode.Connect;
			www = new UnityEngine.WWW(url);
			manager.StartCoroutine(manager.ConnectThread(this, success, failure));
		}

		/// <summary>
		/// Adds only non-null actions. A null or empty list is replaced by a new one, so the
		/// returned list must be stored back.
		/// </summary>
		private List<Action> AddAction(List<Action> list, params Action[] collection) {
			if(Collection.IsNullOrEmpty(collection)) {
				return list;
			}

			if(Collection.IsNullOrEmpty(list)) {
				list = new List<Action>();
			}

			for(int i = 0; i < collection.Length; i++) {
				if(collection[i] == null) {
					continue;
				}
				list.Add(collection[i]);
			}
			return list;
		}

		private void AddSuccess(params Action[] success) {
			this.success = AddAction(this.success, success);
		}

		private void AddFailure(params Action[] failure) {
			this.failure = AddAction(this.failure, failure);
		}
	}
}
