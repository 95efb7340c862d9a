/*
 * Keeps a list of recent element combinations in PlayerPrefs under one string key, newest first
 * and capped at MAX_SIZE_HISTORY entries. The lazily created single instance loads the
 * semicolon-separated records once. addHistoryCombination prepends a "day:idA:idB" record, trims
 * the oldest entries and writes the list back. getUnpackHistory parses the records into int
 * triples for the active nation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ru.cyvomex.tanks.datahelpers
{
	public class GameHistory
	{
		private static readonly string PLAYER_PREFS_KEY_HISTORY = "history";

		public static int MAX_SIZE_HISTORY = 50;

		private List<string> history;

		private static GameHistory instance;

		private GameHistory()
		{
			history = load();
		}

		private List<string> load()
		{
			try
			{
				string savedHistory = PlayerPrefs.GetString(PLAYER_PREFS_KEY_HISTORY, string.Empty);
				List<string> list = new List<string>();
				string[] entries = savedHistory.Split(';');
				foreach (string text in entries)
				{
					// Empty pieces are skipped, so an empty stored string or a trailing ';' adds
					// no entry.
					if (text.Length > 0)
					{
						list.Add(text);
					}
				}
				return list;
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
				return new List<string>();
			}
		}

		private void save()
		{
			string text = "";
			StringBuilder stringBuilder = new StringBuilder(history.Count * 9);
			for (int i = 0; i < history.Count; i++)
			{
				text = history[i];
				if (text != null && text.Length != 0)
				{
					stringBuilder.Append(text);
					// A ';' goes only between entries, so "a;b" is written, never "a;b;".
					if (i < history.Count - 1)
					{
						stringBuilder.Append(';');
					}
				}
			}
			PlayerPrefs.SetString(PLAYER_PREFS_KEY_HISTORY, stringBuilder.ToString());
			PlayerPrefs.Save();
		}

		public void addHistoryCombination(ElementCombination combination)
		{
			// Whole days since CurrentMillis's zero: 172800000 ms / 86400000 gives day 2.
			long day = ru.cyvomex.tanks.utils.CurrentMillis.Millis / 86400000;
			history.Insert(0, new StringBuilder().Append(day).Append(':').Append(combination.componentA.Id).Append(':').Append(combination.componentB.Id)
				.ToString());
			// The oldest records sit at the end, so trimming removes them.
			while (history.Count > MAX_SIZE_HISTORY)
			{
				history.RemoveAt(history.Count - 1);
			}
			save();
		}

		public List<int[]> getUnpackHistory()
		{
			Nation activeNation = GameData.Instance.ActiveGame.ActiveNation;
			List<int[]> list = new List<int[]>(history.Count);
			for (int i = 0; i < history.Count; i++)
			{
				string text = history[i];
				try
				{
					string[] parts = text.Split(':');
					int elementId = int.Parse(parts[1]);
					// Only records whose first component belongs to the active nation are
					// returned; the others stay stored.
					if (activeNation.IsContainsElement(elementId))
					{
						int[] item = new int[3]
						{
							int.Parse(parts[0]),
							elementId,
							int.Parse(parts[2])
						};
						list.Add(item);
					}
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
					// Removes the unparsable record from memory only, and decrements i so the
					// shifted next record is not skipped. It is dropped from PlayerPrefs on the
					// next save.
					history.RemoveAt(i--);
				}
			}
			return list;
		}

		public static GameHistory Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameHistory();
				}
				return instance;
			}
		}
	}
}
