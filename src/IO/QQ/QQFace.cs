/*
 * QQFace describes one emoticon: a GUID-based ID, a name, a shortcut of up to six characters, the
 * source image path, a resized image path, a frame count and the group it belongs to. Every
 * constructor gives a new ID. Equality and hashing use that ID alone. Setting OrgFile to an
 * existing image reads its frame count. GetFixedImage then writes a 20 by 20 BMP thumbnail beside
 * the source and returns its path. QQFaceEIP, EIF and DB name the kinds of face file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Solnetro.IO.QQ
{
    /// <summary>
    /// 表情的类型
    /// </summary>
    public enum QQFaceFileType
    {
        /// <summary>
        /// 表情文件
        /// </summary>
        EIP,
        /// <summary>
        /// 内置的Image表情文件
        /// </summary>
        EIF,
        /// <summary>
        /// 数据库表情文件
        /// </summary>
        DB
    }

    /// <summary>
    /// QQ表情结构，标识QQFace文件格式所需的最小结构。
    /// </summary>
    public class QQFace
    {
        /// <summary>
        /// 标识表情的固定大小
        /// </summary>
        public static int FIXED_IMAGE_FILE_WIDTH = 20;

        /// <summary>
        /// 标识表情的固定大小
        /// </summary>
        public static int FIXED_IMAGE_FILE_HEIGHT = 20;

        /// <summary>
        /// Every constructor fills ID with a 32-character hex GUID, and the setter refuses null or
        /// empty values.
        /// </summary>
        private string _id = string.Empty;//表情的唯一确定ID值
        private string _name = string.Empty;//表情的名称
        private string _shortCutKey = string.Empty;//表情的快捷键

        private string _orgFilePath = string.Empty;//原始表情的完整路径（可能是从.gif、.bmp、.jpg、.png或其他格式的图片）
        private string _fixFilePath = string.Empty;//修正过后的完整路径

        /// <summary>
        /// This holds the frame count along the image's first frame dimension. It is filled when
        /// OrgFile is set to an existing file, and otherwise stays 0 unless MultiFrame is assigned.
        /// </summary>
        private int _multiFrame;//究竟有多少帧

        /// <summary>
        /// 获取或设置表情的ID值
        /// </summary>
        public string ID
        {
            get { return _id; }
            set
            {
                // Null and empty values are reported as NullReferenceException, not as an argument
                // exception.
                if (string.IsNullOrEmpty(value))
                {
                    throw new NullReferenceException("不能设定ID为空值");
                }

                _id = value;
            }
        }

        /// <summary>
        /// 获取或设置表情的名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 获取或设置表情的文件下标
        /// </summary>
        public int FileIndex{ get; set; }

        /// <summary>
        /// 获取或设置表情的所属分组
        /// </summary>
        public QQFaceGroup Group{ get; set; }

        /// <summary>
        /// 获取或设置表情的快捷键
        /// </summary>
        public string ShortCutKey
        {
            get { return _shortCutKey; }
            set
            {
                // Shortcuts are cut to six characters, so "abcdefgh" is stored as "abcdef". A null
                // value throws here, because Length is read before any check.
                if (value.Length > 6)
                {
                    _shortCutKey = value.Substring(0, 6);
                }
                else
                {
                    _shortCutKey = value;
                }
            }
        }

        /// <summary>
        /// 获取或设置原始表情的路径
        /// </summary>
        public string OrgFile
        {
            get { return _orgFilePath; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new NullReferenceException("不能设定图片的路径为空值");
                }

                _orgFilePath = value;

                // The path is stored even when no file exists. The frame count is refreshed only
                // for an existing file, so a missing file keeps the previous count.
                if (File.Exists(value))
                {
                    Bitmap tmp_bmp = new Bitmap(_orgFilePath);
                    // For an animated GIF this counts its frames along the first dimension, while
                    // a still image gives 1.
                    _multiFrame = tmp_bmp.GetFrameCount(new FrameDimension(tmp_bmp.FrameDimensionsList[0]));
                    // Disposing releases the lock GDI+ keeps on the source file while the Bitmap
                    // is alive.
                    tmp_bmp.Dispose();
                }
            }
        }

        /// <summary>
        /// 获取或设置修正后的表情文件
        /// </summary>
        public string FixFile
        {
            get { return _fixFilePath; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new NullReferenceException("不能设定图片的路径为空值");
                }

                _fixFilePath = value;
            }
        }

        /// <summary>
        /// 获取或设置表情有多少帧
        /// </summary>
        public int MultiFrame
        {
            get { return _multiFrame; }
            set { _multiFrame = value; }
        }

        /// <summary>
        /// 以表情组实例构造QQ表情类
        /// </summary>
        /// <param name="group">表情组实例</param>
        public QQFace(QQFaceGroup group)
        {
            // A null group is rejected before any state is set.
            if (group == null)
            {
                throw new ArgumentNullException("group", "不能为null值。");
            }

            // Assigning through the setter keeps the six-character rule. A fresh ID makes two
            // faces built alike unequal.
            ShortCutKey = string.Empty;
            Group = group;
            ID = GetNewID();
        }

        /// <summary>
        /// 以传入构造QQ表情类
        /// </summary>
        /// <param name="name">表情名称</param>
        /// <param name="group">表情分组实例</param>
        public QQFace(string name, QQFaceGroup group)
            : this(group)
        {
            // By this point this(group) has already assigned Group and ID.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("text", "不能为空字符串。");
            }

            Name = name;
        }

        /// <summary>
        /// 以表情分组名称构造QQ表情类
        /// </summary>
        /// <param name="groupName">表情分组名称</param>
        public QQFace(string groupName) 
        {
            if (string.IsNullOrEmpty(groupName))
            {
                throw new ArgumentNullException("groupName", "不能为空字符串。");
            }

            // Each call creates its own group object, so faces built from the same group name hold
            // separate instances. Those instances still compare equal, because QQFaceGroup
            // compares names ignoring case.
            Group = new QQFaceGroup(groupName);
            ID = GetNewID();
        }

        /// <summary>
        /// 以表情名称与表情分组名称构造QQ表情类
        /// </summary>
        /// <param name="name">表情名称</param>
        /// <param name="groupName">表情分组名称</param>
        public QQFace(string name, string groupName)
            :this(groupName)
        {
            // Unlike the name-and-group constructor, this one does not check the name, so null or
            // empty is stored as given.
            Name = name;
        }

        /// <summary>
        /// 创建表情ID
        /// </summary>
        public static string GetNewID()
        {
            // Guid.ToString() gives 36 characters in 8-4-4-4-12 groups, and dropping the four
            // hyphens leaves 32 hex digits.
            return Guid.NewGuid().ToString().Replace("-", "");//移去'-'符号的32个字符的字符串作为GUID
        }

        /// <summary>
        /// 将表情以字符串方式返回
        /// </summary>
        public override string ToString()
        {
            // This returns Name, which stays empty for faces built without one.
            return Name;
        }

        /// <summary>
        /// 重写表情的Hashcode方法
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from ID alone, matching Equals. Changing ID after the face is added
            // to a hashed collection would make the entry unreachable.
            return ID.GetHashCode();
        }

        /// <summary>
        /// 重写表情的Equals方法进行相等性判断
        /// </summary>
        /// <param name="obj">进行元素相等的比较性判断的对象</param>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            QQFace qqface = obj as QQFace;

            if (qqface == null)
            {
                return false;
            }

            // Only IDs are compared. Name, paths, group and frame count are ignored, and a
            // derived-type instance can compare equal.
            if (!ID.Equals(qqface.ID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 生成缩略图时使用的回调方法
        /// </summary>
        /// <returns>始终返回false</returns>
        private static bool ThumbnailCallback()
        {
            // Returning false tells GetThumbnailImage never to stop early. The method still
            // requires a delegate.
            return false;
        }

        /// <summary>
        /// 获取原始图片的固定大小
        /// </summary>
        /// <returns>固定大小图片的路径</returns>
        public string GetFixedImage()
        {
            // With no source, or a missing one, this returns an empty string instead of throwing.
            if (string.IsNullOrEmpty(OrgFile) || !File.Exists(OrgFile))
            {
                return string.Empty;
            }

            string filename = Path.GetFileNameWithoutExtension(OrgFile);
            string path = Path.GetDirectoryName(OrgFile);
            // The output sits beside the source: "smile.gif" in a folder gives "smilefixed.bmp" in
            // that same folder.
            string new_file = Path.Combine(path, filename + "fixed.bmp");
            GetFixedImage(this.OrgFile, new_file);
            return new_file;
        }

        /// <summary>
        /// 从原始图片获取固定大小
        /// </summary>
        /// <param name="srcFilePath">原图片文件路径</param>
        /// <param name="newFilePath">要保存的新图片文件路径</param>
        public static void GetFixedImage(string srcFilePath, string newFilePath)
        {
            if (string.IsNullOrEmpty(srcFilePath))
            {
                throw new ArgumentNullException("filePath", "文件路径不能为空");
            }

            if (!File.Exists(srcFilePath))
            {
                throw new FileNotFoundException("无法打开文件", srcFilePath);
            }

            Bitmap orgImage = null;
            Image orgTI = null;


            try
            {
                // Nothing happens if the directory already exists, or for a bare file name.
                IOUtils.CreateFolder(
                Path.GetDirectoryName(newFilePath));//创建相对路径的目录

                // The callback delegate is created before the source is loaded, and it is passed
                // to GetThumbnailImage below.
                Image.GetThumbnailImageAbort thumbnailCallback
                    = new Image.GetThumbnailImageAbort(ThumbnailCallback);               //设置GetThumbnailImage方法所需的回调函数

                // Loading happens inside try so that the finally block disposes the Bitmap if a
                // later step throws.
                orgImage = new Bitmap(srcFilePath);

                // The image is scaled to FIXED_IMAGE_FILE_WIDTH by FIXED_IMAGE_FILE_HEIGHT, 20 by
                // 20 by default, whatever its aspect ratio, so non-square sources are stretched.
                // Both sizes are static fields and can be changed at run time.
                orgTI = orgImage.GetThumbnailImage(
                    FIXED_IMAGE_FILE_WIDTH,
                    FIXED_IMAGE_FILE_HEIGHT,
                    thumbnailCallback,
                    IntPtr.Zero);

                // The file is written as BMP whatever extension newFilePath carries.
                orgTI.Save(
                    newFilePath,
                    ImageFormat.Bmp);//要保存的文件扩展名"*.bmp"
            }
            finally
            {
                // The thumbnail and then the source are disposed even if loading, scaling or
                // saving throws. The null checks cover failures that happen before they were
                // assigned.
                if (orgTI != null)
                {
                    orgTI.Dispose();
                }

                if (orgImage != null)
                {
                    orgImage.Dispose();
                }
            }
        }
    }
}
