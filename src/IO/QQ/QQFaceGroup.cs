using System;

namespace Solnetro.IO.QQ
{
    /// <summary>
    /// 表情分组类，用于标识用户添加和删除分组，并且用属性标识分组的版本。
    /// </summary>
    public class QQFaceGroup
    {
        /// <summary>
        /// The version is static, so every group reports the same value and it is never stored per
        /// instance.
        /// </summary>
        private static string _version = "1003";//表情组版本号

        /// <summary>
        /// 获取或设表情组名
        /// </summary>
        public string Name
        {
            get;set;
        }

        /// <summary>
        /// 获取表情组版本号
        /// </summary>
        public string Version 
        {
            get {
                return _version;
            }
        }

        /// <summary>
        /// 获取该表情分组的所有QQ表情集合
        /// </summary>
        public QQFaceCollection QQFaceCollection { get; private set; }

        /// <summary>
        /// 获取该表情分组下有多少个QQ表情
        /// </summary>
        public int QQFaceCount
        {
            get {
                if (QQFaceCollection == null)
                { return 0; }
                else
                { return QQFaceCollection.Count; }
            }
        }

        /// <summary>
        /// 以表情组名构造QQFaceGroup类型表情
        /// </summary>
        /// <param name="name">表情组名</param>
        public QQFaceGroup(string name)
        {
            // Null and empty names are rejected because ToString, GetHashCode and Equals all call
            // methods on Name.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("text", "QQ表情分组名不能为空字符串。");
            }

            Name = name;
            // The collection is handed this group as its owner.
            QQFaceCollection = new QQFaceCollection(this );
        }

        /// <summary>
        /// 构造指定表情组名与表情个数的QQ表情组
        /// </summary>
        /// <param name="name">表情组名</param>
        /// <param name="count">表情个数</param>
        public QQFaceGroup(string name, int count)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("text", "QQ表情分组名不能为空字符串。");
            }

            // Zero is accepted; only negative counts are rejected.
            if (count < 0)
            {
                throw new ArgumentException("QQ表情个数不能为负数。", "count");
            }

            Name = name;
            QQFaceCollection = new QQFaceCollection(this, count);
        }

        /// <summary>
        /// 重写类型的ToString()方法
        /// </summary>
        public override string ToString()
        {
            return Name.ToString();
        }

        /// <summary>
        /// 重写类型的Hashcode方法
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

        /// <summary>
        /// 重写类型的Equals方法进行相等性判断
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            QQFaceGroup group = obj as QQFaceGroup;

            if (group == null)
            {
                return false;
            }

            // Groups are equal by name alone, which matches GetHashCode. The comparison ignores
            // case, as the collection's name lookup and the package's storage names do.
            if (!Name.Equals(group.Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }
    }
}
