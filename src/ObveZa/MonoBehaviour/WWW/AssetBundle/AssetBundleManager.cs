/*
 * Downloads asset bundles through a persistent singleton that runs each download as a coroutine.
 * Create checks that the singleton exists and Connect checks the url, then returns an
 * AssetBundleOperation that has not started yet. The caller must call its Start, which begins a
 * cached download and hands it to this manager's ConnectThread. ConnectThread checks the request
 * every frame, sets the operation's mode and isComplete, and runs either the success or the
 * failure callbacks once. connectCount tracks how many of these coroutines are running.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using ObveZa.MonoBehaviour.Singleton;

namespace ObveZa.MonoBehaviour.WWW.AssetBundle {
	public class AssetBundleManager : DontDestroySingleton<AssetBundleManager> {
		public int connectCount = 0;

		/// <summary>
		/// Reads zero when no instance exists, so callers can poll it without a null check.
		/// </summary>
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

		// AssetBundleをダウンロード
		public static AssetBundleOperation Create(string url, Action success, Action failure, params string[] parameter) {
			// The shorter overloads come here, so each one checks Instance.
			if(Instance == null) {
				Debug.Log("AssetBundleManagerが見つかりませんでした。");
				return null;
			}

			return Instance.Connect(url, success, failure);
		}

		// AssetBundleをダウンロード
		public static AssetBundleOperation Create(string url, Action success) {
			return Create(url, success, null);
		}

		// AssetBundleをダウンロード
		public static AssetBundleOperation Create(string url) {
			return Create(url, null, null);
		}

		//=========================================//

		// AssetBundleをダウンロード
		public AssetBundleOperation Connect(string url, Action success, Action failure) {
			if(string.IsNullOrEmpty(url)) {
				Debug.Log("urlが設定されていません。");
				return null;
			}
			return new AssetBundleOperation(this, url, success, failure);
		}

		// AssetBundleをダウンロード
		public AssetBundleOperation Connect(string url, Action success) {
			return Connect(url, success, null);
		}

		// AssetBundleをダウンロード
		public AssetBundleOperation Connect(string url) {
			return Connect(url, null, null);
		}

		//=========================================//

		public IEnumerator ConnectThread(AssetBundleOperation operation, List<Action> success, List<Action> failure) {
			// Counts this coroutine as running; the finally below undoes it even when a callback
			// throws.
			connectCount++;

			try {
				if(operation != null) {
					operation.isComplete = false;
				}

				// A null operation, or one whose Start never created www, skips the loop and
				// leaves mode unchanged.
				while(operation != null && operation.www != null) {
					if(operation.www.isDone) {
						if(!string.IsNullOrEmpty(operation.www.error)) {
							operation.mode = AssetBundleOperation.Mode.Failure;
							Debug.Log(operation.www.error);
							
							ActionListExecute(failure);
							break;
						}
						else if(operation.HasMainAsset()) {
							operation.mode = AssetBundleOperation.Mode.Success;

							ActionListExecute(success);
							break;
						}
						else {
							// The download finished without an error, but the bundle or its main
							// asset is missing, so it still counts as a failure.
							operation.mode = AssetBundleOperation.Mode.Failure;

							ActionListExecute(failure);
							break;
						}
					}

					// Waits one frame before checking isDone again.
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
		/// Runs each non-null callback in list order; a null or empty list does nothing.
		/// </summary>
		private void ActionListExecute(List<Action> action) {
			if(ObveZa.Basic.Collection.IsNullOrEmpty(action)) {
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
