/*
 * Holds one asset bundle download: its url, request, callbacks, mode and completion flag. The
 * constructor only stores the manager, the url, and the single success and failure callbacks, each
 * in its own list. Start then begins a cached download with version 0 and passes the operation to
 * the manager's ConnectThread, which updates mode and isComplete. After success, HasMainAsset and
 * GetAssetBundleToObject read the bundle's main asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ObveZa.MonoBehaviour.WWW.AssetBundle {
	public class AssetBundleOperation {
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

		private AssetBundleManager manager = null;

		/// <summary>
		/// If manager or url is missing, the constructor returns early and leaves manager null, so
		/// a later Start only logs and does nothing.
		/// </summary>
		public AssetBundleOperation (AssetBundleManager manager, string url, Action success, Action failure) {
			if(manager == null) {
				Debug.Log("AssetBundleManagerの参照がありません。");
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
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaa : ");
			if(manager == null) {
				Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaa : ");
				Debug.Log("AssetBundleManagerの参照がありません。");
				return;
			}
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaa : ");

			www = UnityEngine.WWW.LoadFromCacheOrDownload(url, 0);
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaa : ");

			mode = Mode.Connect;
			manager.StartCoroutine(manager.ConnectThread(this, success, failure));
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaa : ");
			Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaa : ");
		}

		/// <summary>
		/// Appends the non-null actions to list, creating a new list when list is null or empty.
		/// With nothing to add, it returns list unchanged, so callers must store the result back.
		/// </summary>
		private List<Action> AddAction(List<Action> list, params Action[] collection) {
			if(ObveZa.Basic.Collection.IsNullOrEmpty(collection)) {
				return list;
			}

			if(ObveZa.Basic.Collection.IsNullOrEmpty(list)) {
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

		/// <summary>
		/// True only when the main asset is present.
		/// </summary>
		public bool HasMainAsset() {
			if(www == null) {
				return false;
			}
			if(www.assetBundle == null) {
				return false;
			}
			if(www.assetBundle.mainAsset == null) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Casts the main asset with as, so a main asset of another type also yields null.
		/// </summary>
		public T GetAssetBundleToObject<T>() where T : class {
			if(www == null) {
				return null;
			}
			if(www.assetBundle == null) {
				return null;
			}
			if(www.assetBundle.mainAsset == null) {
				return null;
			}
			return (www.assetBundle.mainAsset as T);
		}
	}
}
