using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// State of one request made by WebUtility; a request that could not start counts as finished
/// with an error.
/// </summary>
public class WebBean {

	/// <summary>
	/// The request, null when it could not be made.
	/// </summary>
	public JsonOperation operation;

	public WebBean(JsonOperation operation) {
		this.operation = operation;
	}

	/// <summary>
	/// The request has ended or could not start.
	/// </summary>
	public bool GetIsFinish() {
		return this.operation == null || this.operation.isComplete;
	}

	/// <summary>
	/// The answer arrived and is JSON.
	/// </summary>
	public bool GetIsSuccess() {
		return this.operation != null && this.operation.mode == JsonOperation.Mode.Success;
	}

	/// <summary>
	/// The request could not start or failed.
	/// </summary>
	public bool GetIsError() {
		return this.operation == null || this.operation.mode == JsonOperation.Mode.Failure;
	}

	/// <summary>
	/// The answer read as a Receiver, null when there is none.
	/// </summary>
	public Receiver GetReceiver() {
		if(this.operation == null) {
			return null;
		}
		return this.operation.GetJson<Receiver>();
	}
}
