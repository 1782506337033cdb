/*
 * Keeps a list of QQFace items bound to one QQFaceGroup, adding, inserting and looking them up by
 * name. Every add and insert path first sets the item's Group to the collection's Group and then
 * skips items that List<QQFace>.Contains already finds. The path-based overloads build a QQFace
 * from an image file and pass it to the matching QQFace overload, so those checks apply to them
 * too. Name lookups go through IndexOfKey, which remembers the last matching index in a shared
 * field.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Solnetro.Forms;

namespace Solnetro.IO.QQ
{
    /// <summary>
    /// 表示只能通过名称访问，并可以在其中添加或删除表情项的集合。
    /// </summary>
    public class QQFaceCollection : List<QQFace>
    {
        /// <summary>
        /// Every face added or inserted through this class's methods is given this group before the
        /// duplicate check.
        /// </summary>
        public QQFaceGroup Group { get; set; }

        /// <summary>
        /// Cached position of the last name match, or -1 after a miss. It is not adjusted when
        /// items are inserted or removed, so IndexOfKey checks the name again before trusting it.
        /// </summary>
        private int lastAccessedIndex = -1;

        internal QQFaceCollection(QQFaceGroup group)
        {
            Group = group;
        }

        internal QQFaceCollection(QQFaceGroup group, int capacity)
            : base(capacity)
        {
            Group = group;
        }

        #region qqFaceCollection override

        /// <summary>
        /// 将表情添加到集合的结尾处。
        /// </summary>
        /// <param name="item">要添加的表情。</param>
        /// <returns>返回的集合中新表情的索引。</returns>
        /// <exception cref="ArgumentNullException">参数 <see cref="Item"/> 为 null。</exception>
        public int Add(QQFace item)
        {
            if(item == null)
            {
                throw new ArgumentNullException("item", "cannot add a null item.");
            }

            // The group is reassigned before the duplicate test, so even an item that is then
            // rejected ends up pointing at this collection's group.
            if(!item.Group.Equals(Group))
            {
                item.Group = Group;
            }

            // Duplicates are found by List<QQFace>.Contains, so they follow QQFace equality rather
            // than the name lookup used by IndexOfKey.
            if(Contains(item))
            {
                // A rejected duplicate returns -1 instead of throwing.
                return -1;
            }

            base.Add(item);
            return Count - 1;
        }

        /// <summary>
        /// 将指定图像文件路径作为表情添加到集合的结尾处。
        /// </summary>
        /// <param name="imagePath">要作为表情添加的图像路径。</param>
        /// <returns>返回添加的<see cref="QQFace"/>实例。</returns>
        /// <exception cref="ArgumentException">参数 <see cref="imagePath"/> 不是有效文件路径。</exception>
        public virtual QQFace Add(string imagePath)
        {
            if(!IOUtils.IsValidFilePath(imagePath))
            {
                throw new ArgumentException("无效参数。", "imagePath");
            }

            QQFace qqFace = new QQFace(Group);
            // The name is the file name without its extension. For example, "C:\faces\smile.gif"
            // gives "smile", which is also used as the shortcut key.
            qqFace.Name = Path.GetFileNameWithoutExtension(imagePath);
            qqFace.ShortCutKey = qqFace.Name;
            qqFace.OrgFile = imagePath;
            qqFace.FixFile = qqFace.GetFixedImage();

            // The -1 result for a duplicate is ignored, so the new face is returned even when it
            // was not stored.
            Add(qqFace);

            return qqFace;
        }

        /// <summary>
        /// 将指定集合中的表情添加到集合的结尾处。
        /// </summary>
        /// <param name="collection">要添加的表情集合；为 null 时不执行任何操作。</param>
        public void AddRange(IEnumerable<QQFace> collection)
        {
            if(collection == null)
            {
                return;
            }

            List<QQFace> cache = new List<QQFace>();
            foreach(var qqFace in collection)
            {
                // Group is overwritten without comparison. Only items already in the collection
                // are filtered, so two equal items in the input are both added.
                qqFace.Group = Group;
                if(!Contains(qqFace))
                {
                    cache.Add(qqFace);
                }
            }

            base.AddRange(cache);
        }

        /// <summary>
        /// 将指定路径集合所指向的图像文件作为表情添加到集合的结尾处。
        /// </summary>
        /// <param name="imagePathCollection">要添加的表情图像文件路径集合；为 null 时不执行任何操作，其中为 null 或空的路径将被跳过。</param>
        public virtual void AddRange(IEnumerable<string> imagePathCollection)
        {
            if(imagePathCollection == null)
            {
                return;
            }

            List<QQFace> cache = new List<QQFace>();
            foreach(var imagePath in imagePathCollection)
            {
                // Null or empty paths are skipped, but unlike Add(string) the remaining paths are
                // not checked with IOUtils.IsValidFilePath.
                if(!String.IsNullOrEmpty(imagePath))
                {
                    QQFace qqFace = new QQFace(Group);
                    qqFace.Name = Path.GetFileNameWithoutExtension(imagePath);
                    qqFace.ShortCutKey = qqFace.Name;
                    qqFace.OrgFile = imagePath;
                    qqFace.FixFile = qqFace.GetFixedImage();
                    cache.Add(qqFace);
                }
            }

            // The cache is a List<QQFace>, so this resolves to the QQFace overload above, which
            // sets the group and filters duplicates.
            AddRange(cache);
        }

        /// <summary>
        /// 将元素插入集合的指定索引处。
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入项。</param>
        /// <param name="item">要插入的项。</param>
        /// <exception cref="ArgumentNullException">参数 <see cref="Item"/> 为 null。</exception>
        public void Insert(int index, QQFace item)
        {
            if(item == null)
            {
                throw new ArgumentNullException("item", "cannot add a null item.");
            }

            // IsValidIndex requires index < Count, so the append position is refused. With Count
            // 3, index 3 is silently ignored, and on an empty collection every insert does
            // nothing.
            if(!IsValidIndex(index))
            {
                return;
            }

            if(!item.Group.Equals(Group))
            {
                item.Group = Group;
            }

            if(Contains(item))
            {
                // A duplicate is dropped silently with no indication to the caller.
                return;
            }

            base.Insert(index, item);
        }

        /// <summary>
        /// 将指定图像文件路径作为表情插入集合的指定索引处。
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入项。</param>
        /// <param name="imagePath">要作为表情插入的图像路径。</param>
        /// <returns>返回添加的<see cref="QQFace"/>实例。</returns>
        public virtual QQFace Insert(int index, string imagePath)
        {
            // Returns null when either the index or the path is invalid. Otherwise the face is
            // returned even if Insert dropped it as a duplicate.
            if(IsValidIndex(index) && IOUtils.IsValidFilePath(imagePath))
            {
                QQFace qqFace = new QQFace(Group);
                qqFace.ShortCutKey = Path.GetFileNameWithoutExtension(imagePath);
                qqFace.Name = qqFace.ShortCutKey;
                qqFace.OrgFile = imagePath;
                qqFace.FixFile = qqFace.GetFixedImage();

                Insert(index, qqFace);

                return qqFace;
            }

            return null;
        }

        /// <summary>
        /// 将指定集合中的表情添加到集合的指定索引处。
        /// </summary>
        /// <param name="index">新元素应插入处的从零开始的索引。</param>
        /// <param name="collection">要插入的表情集合；为 null 时不执行任何操作。</param>
        public virtual void InsertRange(int index, IEnumerable<QQFace> collection)
        {
            // The same index rule as Insert applies, so a range can never be inserted at Count or
            // into an empty collection.
            if(!IsValidIndex(index) || collection == null)
            {
                return;
            }

            List<QQFace> cache = new List<QQFace>();
            foreach(var qqFace in collection)
            {
                // As in AddRange, only items already present are filtered, not repeats within the
                // input.
                qqFace.Group = Group;
                if(!Contains(qqFace))
                {
                    cache.Add(qqFace);
                }
            }

            base.InsertRange(index, cache);
        }

        /// <summary>
        /// 将指定路径集合所指向的图像文件作为表情添加到集合的指定索引处。
        /// </summary>
        /// <param name="index">新元素应插入处的从零开始的索引。</param>
        /// <param name="imagePathCollection">要插入的表情图像文件路径集合；为 null 时不执行任何操作，其中为 null 或空的路径将被跳过。</param>
        public virtual void InsertRange(int index, IEnumerable<string> imagePathCollection)
        {
            if(!IsValidIndex(index) || imagePathCollection == null)
            {
                return;
            }

            List<QQFace> cache = new List<QQFace>();
            foreach(var imagePath in imagePathCollection)
            {
                if(!String.IsNullOrEmpty(imagePath))
                {
                    QQFace qqFace = new QQFace(Group);
                    qqFace.ShortCutKey = Path.GetFileNameWithoutExtension(imagePath);
                    qqFace.Name = qqFace.ShortCutKey;
                    qqFace.OrgFile = imagePath;
                    qqFace.FixFile = qqFace.GetFixedImage();
                    cache.Add(qqFace);
                }
            }

            // This resolves to the QQFace overload, which checks the index again and filters
            // duplicates.
            InsertRange(index, cache);
        }

        #endregion

        #region nameIndexCollection

        /// <summary>
        /// 获取具有指定名称的表情。
        /// </summary>
        /// <param name="key">要获取的表情名称。</param>
        /// <returns>名称为 key 的表情；如果未找到，则为 null。</returns>
        public virtual QQFace this[string key]
        {
            get
            {
                // A null or empty key returns null without touching the cached index.
                if(String.IsNullOrEmpty(key))
                {
                    return null;
                }

                int index = IndexOfKey(key);
                if(IsValidIndex(index))
                {
                    return this[index];
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion

        #region internal methods
        /// <summary>
        /// 搜索具有指定名称的表情（不区分大小写），并返回集合中第一个匹配项的从零开始的索引。
        /// </summary>
        /// <param name="key">要在集合中定位的表情的名称。</param>
        /// <returns>如果找到，则为名称与 key 匹配的表情的从零开始的索引；否则为 -1。</returns>
        public virtual int IndexOfKey(string key)
        {
            if(String.IsNullOrEmpty(key))
            {
                return -1;
            }

            // Check the last accessed index first, since the same key is often looked up repeatedly.
            if(IsValidIndex(lastAccessedIndex) && WindowsFormsUtils.SafeCompareStrings(this[lastAccessedIndex].Name, key, true))
            {
                return lastAccessedIndex;
            }

            // The linear scan returns the first match and stores its position for the next lookup.
            for(int i = 0; i < Count; i++)
            {
                if(WindowsFormsUtils.SafeCompareStrings(this[i].Name, key, true))
                {
                    lastAccessedIndex = i;
                    return i;
                }
            }

            // The cache is cleared on a miss, so a following lookup falls straight to the scan.
            lastAccessedIndex = -1;
            return -1;
        }

        /// <summary>
        /// 确定集合是否包含具有指定名称的表情。
        /// </summary>
        /// <param name="key">要在集合中定位的表情的名称。</param>
        /// <returns>如果集合包含名称为 key 的表情，则为 True；否则为 False。</returns>
        public virtual bool Contains(string key)
        {
            // This overload tests by name, unlike the inherited Contains(QQFace) that the add
            // paths use.
            return IsValidIndex(IndexOfKey(key));
        }

        /// <summary>
        /// 移除第一个具有指定名称的表情。
        /// </summary>
        /// <param name="key">要移除的表情的名称。</param>
        public virtual void RemoveByKey(string key)
        {
            int index = IndexOfKey(key);
            if(IsValidIndex(index))
            {
                // Only the first face with the name is removed. A missing key is a silent no-op.
                this.RemoveAt(index);
            }
        }
        #endregion

        #region helper
        /// <summary>
        /// Accepts only positions of existing items, 0 through Count - 1, so -1 from IndexOfKey and
        /// positions equal to Count are both rejected.
        /// </summary>
        private bool IsValidIndex(int index)
        {
            return (index > -1) && (index < Count);
        }
        #endregion
    }
}
