/// <summary>
/// Answer of the ranking server.
/// </summary>
public class Receiver {

	/// <summary>
	/// Ranking entries, points high first.
	/// </summary>
	public Rank[] list_rank;

	/// <summary>
	/// One ranking entry.
	/// </summary>
	public class Rank {
		public string userName;
		public int userPoint;
		public string countryCode;
		public string insertTime;
	}
}
