using System;
using Solnetro.IO.QQ;

namespace Solnetro.Forms
{
    /// <summary>
    /// 表示表情组被添加事件的参数。
    /// </summary>
    public class QQFaceGroupAddedEventArgs : EventArgs
    {
        /// <summary>
        /// 获取被添加的表情组名称。
        /// </summary>
        public string GroupName { get; private set; }

        /// <summary>
        /// 使用指定的表情组名称初始化<see cref="QQFaceGroupAddedEventArgs"/>实例。
        /// </summary>
        /// <param name="groupName">被添加的表情组名称。</param>
        public QQFaceGroupAddedEventArgs(string groupName)
        {
            // The name is fixed at construction; the private setter stops handlers from changing
            // it while the event is raised.
            GroupName = groupName;
        }
    }
}
