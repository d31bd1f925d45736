/*
 * Represents one JSON request together with its optional form fields. When parameter strings are
 * given, the constructor merges them into post and builds form from it; AddWWWForm and
 * RemoveAtWWWForm change post and rebuild form the same way. Start sends a plain request when form
 * is null and a form post otherwise, then hands the operation to the manager's coroutine. After
 * completion, IsJson and GetJson read the response text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ObveZa.Basic;

namespace ObveZa.MonoBehaviour.WWW.Json {
	public class JsonOperation {
		public UnityEngine.WWW www = null;
		public WWWForm form = null;
		public string url = null;
		/// <summary>
		/// Keeps the field values so that the form can be rebuilt after removals and listed by
		/// DebugLog.
		/// </summary>
		public Dictionary<string, string> post = null;
		public JsonOperation.Mode mode = Mode.None;
		/// <summary>
		/// Cache for the deserialized response; GetJson fills it once and returns it on later
		/// calls.
		/// </summary>
		public object json = null;
		public List<Action> success = null;
		public List<Action> failure = null;
		public bool isComplete = false;

		public enum Mode {
			None,
			Connect,
			Success,
			Failure
		};

		private JsonManager manager = null;

		public JsonOperation (JsonManager manager, string url, Action success, Action failure, params string[] parameter) {
			if(manager == null) {
				Debug.Log("JsonManagerの参照がありません。");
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

			if(!Collection.IsNullOrEmpty(parameter)) {
				DictionaryToWWWForm(ref form, ref post, parameter);
			}
			else {
				// With no parameters form stays null, which makes Start send a plain request
				// instead of a post.
				this.form = null;
			}
		}

		public void Start() {
			if(manager == null) {
				Debug.Log("JsonManagerの参照がありません。");
				return;
			}

			if(form == null) {
				www = new UnityEngine.WWW(url);
			}
			else {
				www = new UnityEngine.WWW(url, form);
			}

			mode = Mode.Connect;
			manager.StartCoroutine(manager.ConnectThread(this, success, failure));
		}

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

		public void AddWWWForm(params string[] parameter) {
			if(Collection.IsNullOrEmpty(parameter)) {
				return;
			}
			DictionaryToWWWForm(ref form, ref post, parameter);
		}

		public void RemoveAtWWWForm(params string[] parameter) {
			if(Collection.IsNullOrEmpty(parameter)) {
				return;
			}
			if(post == null) {
				return;
			}

			for(int i = 0; i < parameter.Length; i++) {
				// Skips empty keys, keys not in post and keys whose value is null, so those
				// entries stay in the dictionary.
				if(string.IsNullOrEmpty(parameter[i]) || !post.ContainsKey(parameter[i]) || post[parameter[i]] == null) {
					continue;
				}
				post.Remove(parameter[i]);	
			}
			// Rebuilds the form from the remaining fields after the removals; a lone key adds no
			// field back.
			DictionaryToWWWForm(ref form, ref post, string.Empty);
		}

		/// <summary>
		/// Merges parameter into post through Collection.CollectionToDictionary and assigns the
		/// result back, then builds a fresh form from every entry. Null values are sent as empty
		/// fields so that each key still appears.
		/// </summary>
		private void DictionaryToWWWForm(ref WWWForm form, ref Dictionary<string, string> post, params string[] parameter) {
			if(Collection.IsNullOrEmpty(parameter)) {
				Debug.Log("formが設定されていません。");
				return;
			}

			post = Collection.CollectionToDictionary(ref post, parameter);
			form = new WWWForm();
			foreach(string key in post.Keys) {
				if(post[key] == null) {
					form.AddField(key, string.Empty);
				}
				else {
					form.AddField(key, post[key]);
				}
			}
		}

		public bool IsJson() {
			if(www == null) {
				return false;
			}
			if(string.IsNullOrEmpty(www.text)) {
				return false;
			}
			// Only the first and last characters are checked, not the whole text: {} passes, while
			// [1] or a body with a leading space fails.
			if(ObveZa.Basic.String.SubstringLeft(www.text, 1) != "{" || ObveZa.Basic.String.SubstringRight(www.text, 1) != "}") {
				return false;
			}

			return true;
		}

		public T GetJson<T>() {
			if(www == null) {
				return default(T);
			}
			if(!www.isDone) {
				return default(T);
			}
			if(string.IsNullOrEmpty(www.text)) {
				return default(T);
			}
			if(!IsJson()) {
				return default(T);
			}

			// Returns the cached result without parsing again.
			if(json != null) {
				return (T)json;
			}

			// A parse error is only logged and json stays null, so the cast below receives null.
			try {
			Debug.Log(www.url);
			Debug.Log(www.text);
				json = JsonFx.Json.JsonReader.Deserialize<T>(www.text);
			}
			catch {
				Debug.Log("FormatException: Input string was not in the correct format");
			}
			return (T)json;
		}
		
		/// <summary>
		/// Writes the url and then each posted key and value; it stops after the url when no form
		/// fields were set.
		/// </summary>
		public void DebugLog() {
			if(www == null) {
				Debug.Log("wwwの参照がありません。");
				return;
			}
			Debug.Log(www.url);

			if(post == null) {
				return;
			}
			foreach(string key in post.Keys) {
				Debug.Log(ObveZa.Basic.String.Append(key, " : ", post[key]));
			}
		}
	}
}
