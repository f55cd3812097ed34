/*
 * Keeps objects in insertion order and removes them by reference identity, so an overridden Equals
 * never matches a different object.
 */
using System.Collections.Generic;

/// <summary>
/// Ordered list of objects used by windows and the GUI manager.
/// </summary>
public class cContainer
{
    List<object> mData = new List<object>();

    public int mTotal { get { return mData.Count; } }

    public void add(object objIn)
    {
        mData.Add(objIn);
    }

    public object get(int indexIn)
    {
        return mData[indexIn];
    }

    /// <summary>
    /// Removes only the first match; an object that is not held is ignored.
    /// </summary>
    public void remove(object objIn)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (System.Object.ReferenceEquals(mData[i], objIn))
            {
                mData.RemoveAt(i);
                return;
            }
        }
    }

    public void clear()
    {
        mData.Clear();
    }
}
