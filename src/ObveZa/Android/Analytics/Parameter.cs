/*
 * Groups three analytics enums for categories, actions and pages; Category and Page list identical
 * members in the same order.
 */
using System;
using UnityEngine;

namespace ObveZa.Android.Analytics {
	public static class Parameter {
		public enum Category {
			Main,
			Title,
			Home,
			Quest,
			RankingIndex,
			RankingList
		};
		public enum Action {
			Click,
			Touch
		};
		public enum Page {
			Main,
			Title,
			Home,
			Quest,
			RankingIndex,
			RankingList
		};
	};
}
