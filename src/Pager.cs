/*
 * Builds a snapping pager whose pages come either from a data source or from prefabs added one by
 * one, and keeps a map from optional string keys to page indexes. The map lets callers snap to a
 * page by key and lets the extension build a segmented bar whose segments are the keys themselves,
 * kept in step with the pager in both directions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;

public interface IPagerDelegate
{
}

public class Pager: ScrollSnap
{
	public IPagerDataSource DataSource;
	public IPagerDelegate Delegate;
    public Mask Mask;

	private readonly Dictionary<string,int> _indexer = new Dictionary<string, int> ();
    
    public bool MaskToBounds
    {
        set { Mask.SetActive(value);}
    }

    protected override void Awake()
	{
		base.Awake ();
		ReloadData ();
	}

	public void ReloadData()
	{
		if (DataSource == null)
		{
			return;
		}

		// Rebuilds the key map from scratch; pages whose key is null stay unindexed, and a
		// duplicate key makes Dictionary.Add throw.
		_indexer.Clear ();

		int pageCount = DataSource.NumberOfPagesInPager (this);
		for(int i = 0; i < pageCount; i++)
		{
			MonoBehaviour cell = DataSource.GetCellForPager(this, i);

            string keyCode = DataSource.GetPageKeyCode(this, i);
            if(keyCode != null)
            {
                _indexer.Add (keyCode, i);
            }
            LayoutElement el = cell.GetComponent<LayoutElement>() ?? cell.gameObject.AddComponent<LayoutElement>();
			PushLayoutElement (el);
		}
	}

	public Pager SetStartingIndex(int index)
	{
		StartingIndex = index;
		return this;
	}

	public T AddCell<T>(string path = null) where T : MonoBehaviour
    {
        var url = path ?? Documents.ComponentUrlByName(typeof(T).Name);
        var go = LoadPrefab.Instance.LoadGameObject(url);
        var t = this.SmartInstantiate(go, typeof(T), typeof(LayoutElement)).GetComponent<T>();
        LayoutElement el = t.GetComponent<LayoutElement>();
		PushLayoutElement (el);
		return t;
    }

	public T AddCellWithKeyCode<T>(string keyCode) where T : MonoBehaviour
    {
        var t = AddCell<T>();
        if (keyCode != null)
        {
            // The new page is the last one, so its index is read after AddCell has pushed it.
            _indexer.Add (keyCode, GetLastIndex());
        }
        return t;
    }

	public T AddCellWithKeyCode<T>(string path, string keyCode) where T : MonoBehaviour
    {
        var t = AddCell<T>(path);
        if (keyCode != null)
        {
            _indexer.Add (keyCode, GetLastIndex());
        }
        return t;
    }

	/// <summary>
	/// An unknown key does nothing.
	/// </summary>
	public void SnapToKeyCode(string keyCode)
	{
		int index;
		if (_indexer.TryGetValue(keyCode, out index))
		{
			SnapToIndex(index);
		}
	}

	public int GetIndexOfKeyCode(string keyCode)
	{
		int index;
		if (_indexer.TryGetValue(keyCode, out index))
		{
			return index;
		}
		return -1;
	}

	public string GetKeyCodeOfIndex(int index)
	{
		// Returns null when no key maps to the index, since the default pair has a null key.
		return _indexer.FirstOrDefault (x => x.Value == index).Key;
	}

	public List<string> GetKeyCodes()
	{
		return _indexer.Keys.ToList ();
	}
}

public static class PagerExtensions
{
	public static SegmentControl[] CreateSegments(this Pager target)
	{
		return target.GetKeyCodes ().Select(x =>  new SegmentControl { Label = x, KeyCode = x }).ToArray();
	}

	public static BarItemSegments CreateBarItem(this Pager target)
	{
		var segments = BarItem.CreateSegments();

		segments.SetSegments(CreateSegments(target));

		segments.OnUserChange += s =>
		{
			target.SnapToKeyCode(s.KeyCode);
		};
				
		// When the pager settles on a page, the matching segment is selected; pages without a key
		// leave the selection unchanged.
		target.OnRelease.AddListener(index =>
		{
			var keyCode = target.GetKeyCodeOfIndex(index);

			if (keyCode != null)
			{
				segments.SetSelected(keyCode);
			}
		});

		return segments;
	}
}
