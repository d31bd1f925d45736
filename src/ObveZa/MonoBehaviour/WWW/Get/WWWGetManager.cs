/*
 * Runs plain GET requests through a persistent singleton. Create checks that the singleton exists
 * and Connect checks the url, returning a WWWGetOperation that the caller must Start. Start
 * creates the request and passes it to ConnectThread. That coroutine checks the request once per
 * frame, marks the operation Success or Failure, runs the matching callbacks and sets isComplete.
 * It also keeps connectCount equal to the number of requests still running.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using ObveZa.Basic;
using ObveZa.MonoBehaviour.Singleton;

namespace ObveZa.MonoBehaviour.WWW.Get {
	public class WWWGetManager : DontDestroySingleton<WWWGetManager> {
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

		// Getにアクセス
		public static WWWGetOperation Create(string url, Action success, Action failure, params string[] parameter) {
			// The shorter overloads come here, so each one checks Instance.
			if(Instance == null) {
				Debug.Log("GetManagerが見つかりませんでした。");
				return null;
			}

			return Instance.Connect(url, success, failure);
		}

		// Getにアクセス
		public static WWWGetOperation Create(string url, Action success) {
			return Create(url, success, null);
		}

		// Getにアクセス
		public static WWWGetOperation Create(string url) {
			return Create(url, null, null);
		}

		//=========================================//

		// Getにアクセス
		public WWWGetOperation Connect(string url, Action success, Action failure) {
			if(string.IsNullOrEmpty(url)) {
				Debug.Log("urlが設定されていません。");
				return null;
			}
			return new WWWGetOperation(this, url, success, failure);
		}

		// Getにアクセス
		public WWWGetOperation Connect(string url, Action success) {
			return Connect(url, success, null);
		}

		// Getにアクセス
		public WWWGetOperation Connect(string url) {
			return Connect(url, null, null);
		}

		//=========================================//

		public IEnumerator ConnectThread(WWWGetOperation operation, List<Action> success, List<Action> failure) {
			// Incremented here and decremented in finally, so the count drops even if a callback
			// throws.
			connectCount++;

			try {
				if(operation != null) {
					operation.isComplete = false;
				}

				while(operation != null && operation.www != null) {
					if(operation.www.isDone) {
						if(!string.IsNullOrEmpty(operation.www.error)) {
							operation.mode = WWWGetOperation.Mode.Failure;
							Debug.Log(operation.www.error);

							ActionListExecute(failure);
							break;
						}

						// Any finished request without error text counts as a success; the
						// response body is not checked.
						operation.mode = WWWGetOperation.Mode.Success;
						
						ActionListExecute(success);
						break;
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
		}

		/// <summary>
		/// Invokes the non-null callbacks in order; null or empty lists are ignored.
		/// </summary>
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
