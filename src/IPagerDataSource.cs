/*
 * Supplies a Pager with its page count, a key for each page index, and the MonoBehaviour cell for
 * that page.
 */
using UnityEngine;

public interface IPagerDataSource
{
    int NumberOfPagesInPager(Pager pager);
    string GetPageKeyCode(Pager pager, int index);
    MonoBehaviour GetCellForPager(Pager pager, int index);
}
