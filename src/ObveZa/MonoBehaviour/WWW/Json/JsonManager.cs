/*
 * Sends requests whose responses are expected to be JSON through a persistent singleton. Create
 * and Connect pass optional parameter strings on to the JsonOperation, which turns them into a
 * form; the caller must call Start on the returned operation. ConnectThread checks the request
 * each frame and treats an error, or a body not wrapped in braces, as a failure. It then runs the
 * matching callbacks, marks the operation complete and broadcasts Refresh.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using ObveZa.Basic;
using ObveZa.MonoBehaviour.Singleton;

namespace ObveZa.MonoBehaviour.WWW.Json {
	public class JsonManager : DontDestroySingleton<JsonManager> {
		public int connectCount = 0;

		public static int ConnectCount {
			get {
				if(Instance == null) {
					return 0;
				}
				else {
					return Instance.connectCount;
				}
			}
		}

		//=========================================//

		// Jsonにアクセス
		public static JsonOperation Create(string url, Action success, Action failure, params string[] parameter) {
			// The shorter overloads come here, so each one checks Instance.
			if(Instance == null) {
				Debug.Log("JsonManagerが見つかりませんでした。");
				return null;
			}

			return Instance.Connect(url, success, failure, parameter);
		}

		// Jsonにアクセス
		public static JsonOperation Create(string url, Action success, params string[] parameter) {
			return Create(url, success, null, parameter);
		}

		// Jsonにアクセス
		public static JsonOperation Create(string url, params string[] parameter) {
			return Create(url, null, null, parameter);
		}

		//=========================================//

		// Jsonにアクセス
		public JsonOperation Connect(string url, Action success, Action failure, params string[] parameter) {
			if(string.IsNullOrEmpty(url)) {
				Debug.Log("urlが設定されていません。");
				return null;
			}
			return new JsonOperation(this, url, success, failure, parameter);
		}

		// Jsonにアクセス
		public JsonOperation Connect(string url, Action success, params string[] parameter) {
			return Connect(url, success, null, parameter);
		}

		// Jsonにアクセス
		public JsonOperation Connect(string url, params string[] parameter) {
			return Connect(url, null, null, parameter);
		}

		//=========================================//

		public IEnumerator ConnectThread(JsonOperation operation, List<Action> success, List<Action> failure) {
			// Paired with the decrement in finally, so the count stays correct if a callback
			// throws.
			connectCount++;

			try {
				if(operation != null) {
					operation.isComplete = false;
				}

				while(operation != null && operation.www != null) {
					if(operation.www.isDone) {
						if(!string.IsNullOrEmpty(operation.www.error)) {
							operation.mode = JsonOperation.Mode.Failure;
							Debug.Log(operation.www.error);
							// Logs the url and every posted field to help trace which request
							// failed.
							operation.DebugLog();

							ActionListExecute(failure);
							break;
						}
						else if(operation.IsJson()) {
							operation.mode = JsonOperation.Mode.Success;

							ActionListExecute(success);
							break;
						}
						else {
							// The request finished cleanly, but the body fails the brace check in
							// IsJson.
							operation.mode = JsonOperation.Mode.Failure;
							Debug.Log("Jsonのデシリアライズに失敗しました・");
							operation.DebugLog();

							ActionListExecute(failure);
							break;
						}
					}

					yield return null;
				}

				if(operation != null) {
					operation.isComplete = true;
				}
			}
			finally {
				connectCount--;
			}
			// Sent after the finally block, so it runs once the request ends on either path but is
			// skipped if a callback threw.
			NGUITools.Broadcast("Refresh");
		}

		private void ActionListExecute(List<Action> action) {
			if(Collection.IsNullOrEmpty(action)) {
				return;
			}

			for(int i = 0; i < action.Count; i++) {
				if(action[i] == null) {
					continue;
				}
				action[i]();
			}
		}
	}
}
