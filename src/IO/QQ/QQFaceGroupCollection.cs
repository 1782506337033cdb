/*
 * Holds face groups in display order and looks them up either by object equality or by name. Add
 * merges a group equal to one already held instead of listing it twice, and name lookups remember
 * the last index found so a repeat skips the scan.
 */
using System;
using System.Collections.Generic;
using Solnetro.Forms;

namespace Solnetro.IO.QQ
{
	public class QQFaceGroupCollection : List<QQFaceGroup>
	{
		private int lastAccessedIndex = -1;

		internal QQFaceGroupCollection()
		{
		}

		internal QQFaceGroupCollection(int capacity) : base(capacity)
		{
		}

		/// <summary>
		/// Hides List.Add rather than overriding it, so calls through a List&lt;QQFaceGroup&gt;
		/// reference skip the merge. Returns the index of the held or newly appended group.
		/// </summary>
		public int Add(QQFaceGroup item)
		{
			if (item == null)
				throw new ArgumentNullException("item", "cannot add a null item.");

			int index = IndexOf(item);
			if (index > -1)
			{
				// The faces of the item passed in go into the group already held.
				this[index].QQFaceCollection.AddRange(item.QQFaceCollection);
				return index;
			}
			else
			{
				base.Add(item);
				return Count - 1;
			}
		}

        public void AddRange(IEnumerable<QQFaceGroup> collection)
        {
            if (collection == null)
                return;

            foreach (QQFaceGroup group in collection)
            {
				// Add merges a repeat group, whether held before or taken earlier from this input,
				// into the group already listed.
				Add(group);
            }
        }

		/// <summary>
		/// Returns the held group with this name, or creates, appends and returns a new one; a null
		/// or empty name gives null.
		/// </summary>
		public QQFaceGroup Add(string key)
		{
			if (string.IsNullOrEmpty(key))
				return null;

			int index = IndexOfKey(key);
			if (index > -1)
			{
				this[index].QQFaceCollection.AddRange(this[index].QQFaceCollection);
				return this[index];
			}
			else
			{
				QQFaceGroup group = new QQFaceGroup(key);
				this.Add(group);
				return group;
			}
		}

		public virtual QQFaceGroup this[string key]
		{
			get
			{
				if (string.IsNullOrEmpty(key))
					return null;

				int index = IndexOfKey(key);
				if (IsValidIndex(index))
					return this[index];
				else
					return null;
			}
		}

		public virtual int IndexOfKey(string key)
		{
			if (string.IsNullOrEmpty(key))
				return -1;

			// The cached index is checked against the name before use, so a stale cache after
			// Insert or RemoveAt costs only the scan.
			if (IsValidIndex(lastAccessedIndex) && WindowsFormsUtils.SafeCompareStrings(this[lastAccessedIndex].Name, key, true))
				return lastAccessedIndex;

			for (int i = 0; i < base.Count; i++)
			{
				if (WindowsFormsUtils.SafeCompareStrings(this[i].Name, key, true))
				{
					lastAccessedIndex = i;
					return i;
				}
			}
			lastAccessedIndex = -1;
			return -1;
		}

		public virtual bool Contains(string key)
		{
			return IsValidIndex(IndexOfKey(key));
		}

        public virtual bool ContainsShortCutKey(string key)
        {
            if (string.IsNullOrEmpty(key))
                return false;

            foreach (QQFaceGroup group in this)
            {
                foreach (QQFace qqFace in group.QQFaceCollection)
                {
                    // An exact match across every face of every group.
                    if (qqFace.ShortCutKey.Equals(key))
                        return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Only the index of an existing group is accepted, so a group cannot be appended at Count
		/// this way. The new group is inserted without the merge that Add performs.
		/// </summary>
		public virtual bool Insert(int index, string key)
		{
			if (!IsValidIndex(index))
				return false;

			if (string.IsNullOrEmpty(key))
				return false;

			QQFaceGroup newFaceGroup = new QQFaceGroup(key);
			Insert(index, newFaceGroup);
			return true;
		}

		public virtual void RemoveByKey(string key)
		{
			int index = IndexOfKey(key);
			if (IsValidIndex(index))
				RemoveAt(index);
		}

		private bool IsValidIndex(int index)
		{
			return index > -1 && index < base.Count;
		}
	}
}
