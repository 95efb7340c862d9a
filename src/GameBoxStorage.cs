/*
 * Keeps an ordered key list and a key-to-value dictionary in step with a caller's item list.
 * ReloadIfNeeded diffs the current keys against the new items. It asks Delegate to Instantiate
 * values for inserted items, carries existing values over for unchanged items, and asks Delegate
 * to Destroy the values of removed items. Enumeration follows key order, while Values follows the
 * dictionary. Delegate must be set before reloading or updating selection.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections;
using ListDiff;
using System.Collections.Generic;

public class GameBoxStorage<T, TU> : IEnumerable<KeyValuePair<T, TU>>
{
	public interface IGameBoxStorageDelegate
	{
		TU Instantiate(T item, int index);
		void Destroy(T item, TU value);
		void UpdateOnSelection(ComponentElement selected, T item, TU value);
	}

	public GameBoxStorage<T, TU>.IGameBoxStorageDelegate Delegate;

	private List<T> _keys = new List<T>();

	private Dictionary<T, TU> _pairs = new Dictionary<T, TU>();

	public Dictionary<T, TU>.ValueCollection Values
	{
		get
		{
			return this._pairs.Values;
		}
	}

	public void ReloadIfNeeded(IList<T> items)
	{
		if (items == null)
		{
			return;
		}
		// The diff runs in the old keys' coordinate space; new collections are built separately so
		// the old dictionary stays readable for Equal and Delete lookups.
		IEnumerable<ListDiff.Diff<T>> diffs = ListDiff.ListDiff.Compare<T>(this._keys, items, null);
		List<T> keys = new List<T>();
		Dictionary<T, TU> pairs = new Dictionary<T, TU>();
		foreach (ListDiff.Diff<T> diff in diffs)
		{
			switch (diff.Operation)
			{
			case ListDiff.Operation.Insert:
				foreach (T inserted in diff.Items)
				{
					// The index is the count of keys accepted so far, so an item whose Instantiate
					// returned null leaves no gap: with two kept keys the next insert gets index
					// 2.
					TU value = this.Delegate.Instantiate(inserted, keys.Count);
					// Items whose value comes back null are left out of both collections, so the
					// next reload diffs without them.
					if (value != null)
					{
						// A duplicate item in the list makes Add throw ArgumentException.
						pairs.Add(inserted, value);
						keys.Add(inserted);
					}
				}
				break;
			case ListDiff.Operation.Equal:
				foreach (T kept in diff.Items)
				{
					TU keptValue;
					if (!this._pairs.TryGetValue(kept, out keptValue))
					{
						continue;
					}
					pairs.Add(kept, keptValue);
					keys.Add(kept);
				}
				break;
			case ListDiff.Operation.Delete:
				foreach (T deleted in diff.Items)
				{
					// _keys and _pairs are always filled together, so every deleted key has a
					// value here.
					this.Delegate.Destroy(deleted, this._pairs[deleted]);
				}
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}
		// The swap happens only after the whole pass, so an exception midway leaves the previous
		// key list and dictionary in place.
		this._keys = keys;
		this._pairs = pairs;
	}

	public void UpdateOnSelection(ComponentElement element)
	{
		foreach (KeyValuePair<T, TU> pair in this._pairs)
		{
			this.Delegate.UpdateOnSelection(element, pair.Key, pair.Value);
		}
	}

	public bool TryGetValue(T key, out TU value)
	{
		// Null is answered as "not found" because Dictionary rejects null keys.
		if (key != null)
		{
			return this._pairs.TryGetValue(key, out value);
		}
		value = default(TU);
		return false;
	}

	public IEnumerator<KeyValuePair<T, TU>> GetEnumerator()
	{
		// Pairs are yielded in key-list order, not in dictionary order.
		return this._keys.Select((T key) => new KeyValuePair<T, TU>(key, this._pairs[key])).GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}
}
