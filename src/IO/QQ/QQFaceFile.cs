/*
 * Loads face-image packages stored as OLE compound files into GroupCollection, lets callers
 * reorder, move and remove groups and faces in memory, and writes groups back out as an EIP
 * package or as plain image folders. Decompress picks a reader by file extension. The readers
 * extract image streams to files under the shared temp folder and point each QQFace at those
 * files, so later Compress and OutputImage calls read the extracted copies. The EIP reader first
 * writes Config/Face.Xml to disk, parses it with regular expressions into groups, then pulls the
 * matching images from the Files storage. ClearTemp removes the extracted files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Solnetro.IO.CompoundFile;

namespace Solnetro.IO.QQ
{
	public class QQFaceFile
	{
		/// <summary>
		/// Holds every group read or added. The move, swap and group-removal methods look groups up
		/// here by equality and act on the held instance.
		/// </summary>
		private QQFaceGroupCollection _groupCollection;

        public QQFaceGroupCollection GroupCollection
        {
            get { return _groupCollection; }
        }

		/// <summary>
		/// Names inside an EIP package: the Config storage holds the Face.Xml stream, and the Files
		/// storage holds one sub-storage per group.
		/// </summary>
		private static string EIP_CONFIG = "Config";
		private static string EIP_CONFIG_FACE = "Face.Xml";
		private static string EIP_FILES = "Files";
		/// <summary>
		/// Relative to the current directory, so "./temp/" resolves against wherever the process
		/// runs. It is static, so every instance extracts into the same folder, and ClearTemp
		/// deletes it for all of them.
		/// </summary>
		private static string FILEPATH_BASE = Path.Combine(".", "temp") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Line breaks are stripped first because the patterns below use '.', which stops at a
        /// newline; without this, a group or face spread over several lines would not match.
        /// </summary>
        private Regex reLineBreak = new Regex(@"\r|\n", RegexOptions.Compiled);
        /// <summary>
        /// Lazy, so each match runs to the first closing group tag; group 1 is the name attribute.
        /// </summary>
        private Regex reGroup = new Regex("<CUSTOMFACEGROUP name=\"(.*?)\".*?</CUSTOMFACEGROUP>", RegexOptions.Compiled);
        private Regex reFace = new Regex("<FACE .*?</FACE>", RegexOptions.Compiled);
        /// <summary>
        /// Captures each attribute value in document order; ReadEipConfigXml reads them by
        /// position.
        /// </summary>
        private Regex reProperty = new Regex("\\S+=\"(.*?)\"", RegexOptions.Compiled);
        /// <summary>
        /// Captures the text of a FILE element, e.g. "&lt;FILE ORG&gt;ab.gif&lt;/FILE ORG&gt;"
        /// gives "ab.gif".
        /// </summary>
        private Regex reFile = new Regex("<FILE.*?>(.*?)</FILE", RegexOptions.Compiled);


		public QQFaceFile()
		{
			_groupCollection = new QQFaceGroupCollection();
		}

		/// <summary>
		/// Returns false for an invalid path, a file that is not a compound file, or an extension
		/// that is not a handled QQFaceFileType name; otherwise it returns the chosen reader's
		/// result.
		/// </summary>
		public bool Decompress(string filePath)
		{
			if (!IOUtils.IsValidFilePath(filePath))
				return false;

			if (!StorageFile.IsStorageFile(filePath))
				return false;

			FileInfo fileInfo = new FileInfo(filePath);
			QQFaceFileType faceFileType = QQFaceFileType.EIP;
			try
			{
				// The extension is matched by its upper-cased name, so "x.eip" becomes "EIP". A
				// missing or unknown extension makes Enum.Parse throw, which the catch turns into
				// false.
				faceFileType = (QQFaceFileType)Enum.Parse(typeof(QQFaceFileType), fileInfo.Extension.Replace(".", "").ToUpper());
			}
			catch
			{
				return false;
			}

			switch (faceFileType)
			{
				case QQFaceFileType.EIP:
					return DecompressEip(filePath);
				case QQFaceFileType.EIF:
				case QQFaceFileType.DB:
					return DecompressOther(filePath);
				default:
					return false;
			}
		}

		/// <summary>
		/// Extracts to temp/&lt;storage name&gt;/Config and temp/&lt;storage
		/// name&gt;/Files/&lt;group&gt;/. A false return leaves groups already added in
		/// GroupCollection and files already written on disk.
		/// </summary>
		private bool DecompressEip(string filePath)
		{
			if (!IOUtils.IsValidFilePath(filePath))
				return false;

			string fileBasePath = FILEPATH_BASE;

			using (Storage stg = StorageFile.OpenStorageFile(filePath))
			{
				if (stg == null)
					return false;

				fileBasePath += stg.Name + Path.DirectorySeparatorChar;

				List<QQFaceGroup> groupCollection;

				// Config Storage
				using (Storage stgConfig = stg.OpenStorage(QQFaceFile.EIP_CONFIG))
				{
					if (stgConfig == null)
						return false;

					using (StorageStream stmConfig = stgConfig.OpenStream(QQFaceFile.EIP_CONFIG_FACE))
					{
						if (stmConfig == null)
							return false;

						string tempConfigPath = fileBasePath + QQFaceFile.EIP_CONFIG + Path.DirectorySeparatorChar;
						// The storage name comes from the file, so the target folder is checked to
						// lie under the temp folder before anything is written.
						if (!IsInFolder(tempConfigPath, FILEPATH_BASE))
							return false;
						IOUtils.CreateFolder(tempConfigPath);
						IOUtils.WriteStreamToFile(tempConfigPath + QQFaceFile.EIP_CONFIG_FACE, stmConfig);

						// This call also adds the parsed groups to GroupCollection.
						groupCollection = ReadEipConfigXml(tempConfigPath + QQFaceFile.EIP_CONFIG_FACE);
						if (groupCollection == null)
							return false;
					}
				}


				// Files Storage
				using (Storage stgFiles = stg.OpenStorage(QQFaceFile.EIP_FILES))
				{
					// A package without Files still counts as read: its groups and faces stay,
					// with image paths that point at files never written.
					if (stgFiles == null)
						return true;

					fileBasePath += QQFaceFile.EIP_FILES + Path.DirectorySeparatorChar;

					foreach (QQFaceGroup group in groupCollection)
					{
						using (Storage stgGroup = stgFiles.OpenStorage(group.Name))
						{
							// A group with no storage under Files has no images, so its faces are
							// dropped and the group is kept empty.
							if (stgGroup == null)
							{
								// The held group, which may be an equal instance the parsed faces
								// were merged into, loses the faces. ToList takes a copy, so the
								// collection is not enumerated while faces are removed from it.
								RemoveFace(GroupCollection[GroupCollection.IndexOf(group)], group.QQFaceCollection.ToList());
								continue;
							}

							string tempGroupPath = fileBasePath + group.Name + Path.DirectorySeparatorChar;
							if (!IsInFolder(tempGroupPath, FILEPATH_BASE))
								return false;
							IOUtils.CreateFolder(tempGroupPath);

							foreach (QQFace qqFace in group.QQFaceCollection)
							{
								// Face paths are built from XML text, so both must stay under the
								// temp folder or the whole read stops with false.
								if (!IsInFolder(qqFace.OrgFile, FILEPATH_BASE) || !IsInFolder(qqFace.FixFile, FILEPATH_BASE))
									return false;

								// Streams are named by FileIndex: index 3 reads streams "3" and
								// "3Fixed". The images go to the paths ReadEipConfigXml built.
								using (StorageStream stmOrg = stgGroup.OpenStream(qqFace.FileIndex.ToString()))
								{
									IOUtils.WriteStreamToImage(qqFace.OrgFile, stmOrg);
								}

								using (StorageStream stmFix = stgGroup.OpenStream(String.Format("{0}Fixed", qqFace.FileIndex)))
								{
									IOUtils.WriteStreamToImage(qqFace.FixFile, stmFix);
								}
							}
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Reads EIF and DB packages, which carry no config. Each child storage with at least one
		/// element becomes a group, named by the package storage name followed by the child's name,
		/// and its streams become faces.
		/// </summary>
		private bool DecompressOther(string filePath)
		{
			if (!IOUtils.IsValidFilePath(filePath))
				return false;

			string fileBasePath = FILEPATH_BASE;

			using(Storage stg = StorageFile.OpenStorageFile(filePath))
			{
				if (stg == null)
					return false;

				fileBasePath += stg.Name + Path.DirectorySeparatorChar;

				List<StgElementInfo> subStgList = stg.GetChildElementsInfo();
				foreach (StgElementInfo stgElementInfo in subStgList)
				{
					// Children that are not storages are skipped.
					if (stgElementInfo.StgType != StgElementType.Storage)
						continue;

					using(Storage subStg = stg.OpenStorage(stgElementInfo.Name))
					{
						List<StgElementInfo> stmInfoList = subStg.GetChildElementsInfo();
						if (stmInfoList.Count == 0)
							continue;

						QQFaceGroup qqFaceGroup = new QQFaceGroup(stg.Name + stgElementInfo.Name);
						string tempFolderPath = fileBasePath + stgElementInfo.Name + Path.DirectorySeparatorChar;
						if (!IsInFolder(tempFolderPath, FILEPATH_BASE))
							return false;
						IOUtils.CreateFolder(tempFolderPath);

						int fileIndex = 0;
						// Pairing assumes the originals are enumerated first and the streams whose
						// names contain "fix" follow in the same order, half and half. Example
						// with 6 streams 0,1,2,0fix,1fix,2fix: the originals get indices 0,1,2; at
						// 0fix the index is 3, equal to 6/2, so it resets to 0 and the fixed
						// images go to faces 0,1,2.
						int halfSubStmCount = stmInfoList.Count / 2;
						foreach (StgElementInfo stmInfo in stmInfoList)
						{
							using (StorageStream stm = subStg.OpenStream(stmInfo.Name))
							{
								string tempFilePath = tempFolderPath + stmInfo.Name;
								// The stream name becomes the file name, so the file must stay
								// inside the group's folder.
								if (!IsInFolder(tempFilePath, tempFolderPath))
									return false;
								IOUtils.WriteStreamToImage(tempFilePath, stm);

								// Case-sensitive: a name containing "Fix" is taken as an original.
								if (stmInfo.Name.Contains("fix"))
								{
									if (fileIndex == halfSubStmCount)
										fileIndex = 0;

									qqFaceGroup.QQFaceCollection[fileIndex].FixFile = tempFilePath;
								}
								else
								{
									QQFace qqFace = new QQFace(qqFaceGroup);
									qqFace.FileIndex = fileIndex;
									qqFace.OrgFile = tempFilePath;
									qqFaceGroup.QQFaceCollection.Add(qqFace);
								}

								fileIndex++;
							}
						}

						// Add merges this into an equal group already held.
						GroupCollection.Add(qqFaceGroup);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Returns null for an invalid path; otherwise it returns the parsed groups, which are also
		/// added to GroupCollection. Add merges a group equal to one already held, so a returned
		/// group need not be the instance held.
		/// </summary>
		private List<QQFaceGroup> ReadEipConfigXml(string xmlFilePath)
		{
			if (!IOUtils.IsValidFilePath(xmlFilePath))
				return null;

			// Gives the sibling Files folder of the Config folder.
			string filesFolder = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(xmlFilePath)), QQFaceFile.EIP_FILES);

			List<QQFaceGroup> groupCollection = new List<QQFaceGroup>();

			string xmlCode = reLineBreak.Replace(File.ReadAllText(xmlFilePath), "");

			MatchCollection mc = reGroup.Matches(xmlCode);

			foreach(Match m in mc)
			{
				QQFaceGroup qqFaceGroup = new QQFaceGroup(m.Groups[1].Value);

				MatchCollection subMc = reFace.Matches(m.Value);
				foreach (Match subMatch in subMc)
				{
					MatchCollection propMc = reProperty.Matches(subMatch.Value);
					// A face with any other attribute count is skipped.
					if (propMc.Count != 5)
						continue;

					QQFace qqFace = new QQFace(qqFaceGroup);
					// Values are taken by position, so the attributes must come in the order
					// Compress writes them: id, shortcut, tip, multiframe, FileIndex. A
					// non-numeric multiframe or FileIndex makes Convert.ToInt32 throw out of
					// Decompress.
					qqFace.ID = propMc[0].Groups[1].Value;
					qqFace.ShortCutKey = propMc[1].Groups[1].Value;
					qqFace.Name = propMc[2].Groups[1].Value;
					qqFace.MultiFrame = Convert.ToInt32(propMc[3].Groups[1].Value);
					qqFace.FileIndex = Convert.ToInt32(propMc[4].Groups[1].Value);

					MatchCollection fileMc = reFile.Matches(subMatch.Value);
					// The first FILE element is taken as the original image and the second as the
					// fixed one.
					if (fileMc.Count != 2)
						continue;

					// The ID is cut from the stored name and FileIndex is put in front. For id
					// "ab", FileIndex 2, ORG text "ab.gif" and FIXED text "abfixed.gif", the paths
					// are Files/<group>/2.gif and 2fixed.gif, in the Files folder next to Config.
					qqFace.OrgFile = Path.Combine(filesFolder, qqFaceGroup.Name, qqFace.FileIndex + fileMc[0].Groups[1].Value.Replace(qqFace.ID, ""));
					qqFace.FixFile = Path.Combine(filesFolder, qqFaceGroup.Name, qqFace.FileIndex + fileMc[1].Groups[1].Value.Replace(qqFace.ID, ""));
					qqFaceGroup.QQFaceCollection.Add(qqFace);
				}
				groupCollection.Add(qqFaceGroup);
			}

			GroupCollection.AddRange(groupCollection);

			return groupCollection;
		}


		/// <summary>
		/// Writes every group in GroupCollection.
		/// </summary>
		public void Compress(string filePath)
		{
			Compress(filePath, GroupCollection);
		}

        /// <summary>
        /// A null group throws; a group with no faces writes no file at all.
        /// </summary>
        public void Compress(string filePath, QQFaceGroup group)
        {
			if (group == null)
				throw new ArgumentNullException("group", "不能为空值");

			if (group.QQFaceCollection.Count == 0)
				return;

			List<QQFaceGroup> groupCollection = new List<QQFaceGroup>();
			groupCollection.Add(group);
			Compress(filePath, groupCollection);
        }

        /// <summary>
        /// Unlike the single-group overload, an empty faces list still writes a package holding one
        /// empty group named after group.
        /// </summary>
        public void Compress(string filePath, IEnumerable<QQFace> faces, QQFaceGroup group)
        {
			if (faces == null)
				throw new ArgumentNullException("faces", "不能为空值。");

			if (group == null)
				throw new ArgumentNullException("group", "不能为空值。");

			QQFaceGroup newGroup = new QQFaceGroup(group.Name);
			// List<QQFace>.AddRange keeps each face's Group; QQFaceCollection.AddRange would move
			// the faces into this detached group.
			((List<QQFace>)newGroup.QQFaceCollection).AddRange(faces);
			List<QQFaceGroup> groupCollection = new List<QQFaceGroup>();
			groupCollection.Add(newGroup);
			Compress(filePath, groupCollection);
        }

		/// <summary>
		/// Writes the given groups as an EIP package; no groups write nothing.
		/// </summary>
		private void Compress(string filePath, IEnumerable<QQFaceGroup> groups)
		{
			// A null or empty path throws; a null groups sequence makes Any throw.
			if (string.IsNullOrEmpty(filePath))
				throw new ArgumentNullException("filePath", "文件路径不能为空。");

			if (!groups.Any())
				return;

			IOUtils.CreateFolder(Path.GetDirectoryName(filePath));

			using (Storage stg = StorageFile.CreateStorageFile(filePath))
			{
				// The Files storage is written while the XML is built, and Config/Face.Xml is
				// written last, once every group has been appended.
				StringBuilder strEipBuilder = new StringBuilder("<FACESETTING>\r\n");
				using (Storage subStg = stg.CreateStorage(QQFaceFile.EIP_FILES))
				{
					foreach (QQFaceGroup group in groups)
					{
						using (Storage subGroupStg = subStg.CreateStorage(group.Name))
						{
							strEipBuilder.AppendFormat("<CUSTOMFACEGROUP name=\"{0}\" version=\"{1}\" count=\"{2}\">\r\n", group.Name, group.Version, group.QQFaceCount);

							for (int i = 0; i < group.QQFaceCollection.Count; i++)
							{
								QQFace qqFace = group.QQFaceCollection[i];
								// Faces are renumbered to their list position, which also changes
								// FileIndex on the in-memory faces. The stream names and the XML
								// both use this number, so a later read pairs them again.
								qqFace.FileIndex = i;

								using (StorageStream stmOrg = subGroupStg.CreateStream(string.Format("{0}", qqFace.FileIndex)))
								{
									// FileMode.Open throws if an image file is gone, leaving the
									// package partly written.
									using (FileStream fsOrg = new FileStream(qqFace.OrgFile, FileMode.Open))
									{
										BinaryReader binaryReader = new BinaryReader(fsOrg);
										BinaryWriter binaryWriter = new BinaryWriter(stmOrg);

										// Reads the whole file in one call; closing the writer
										// below also closes stmOrg.
										binaryWriter.Write(binaryReader.ReadBytes((int)fsOrg.Length));

										binaryReader.Close();
										binaryWriter.Close();
										fsOrg.Close();
									}
								}

								using (StorageStream stmFix = subGroupStg.CreateStream(string.Format("{0}fixed", qqFace.FileIndex)))
								{
									using (FileStream fsFix = new FileStream(qqFace.FixFile, FileMode.Open))
									{
										BinaryReader binaryReader = new BinaryReader(fsFix);
										BinaryWriter binaryWriter = new BinaryWriter(stmFix);

										binaryWriter.Write(binaryReader.ReadBytes((int)fsFix.Length));

										binaryReader.Close();
										binaryWriter.Close();
										fsFix.Close();
									}
								}

								// {0} in the FILE texts is the face ID, which ReadEipConfigXml
								// strips again: id "ab" with extension ".gif" gives "ab.gif" and
								// "abfixed.gif".
								strEipBuilder.AppendFormat("<FACE id=\"{0}\" shortcut=\"{1}\" tip=\"{2}\" multiframe=\"{3}\" FileIndex=\"{4}\">\r\n" +
													"<FILE ORG>{0}{5}</FILE ORG>\r\n" +
													"<FILE FIXED>{0}fixed{6}</FILE FIXED>\r\n" +
													"</FACE>\r\n", qqFace.ID, qqFace.ShortCutKey, qqFace.Name, qqFace.MultiFrame,
													qqFace.FileIndex, Path.GetExtension(qqFace.OrgFile), Path.GetExtension(qqFace.FixFile));
							}

							strEipBuilder.Append("</CUSTOMFACEGROUP>\r\n");
						}
					}
				}
				strEipBuilder.Append("</FACESETTING>\r\n");

				using (Storage subStg = stg.CreateStorage(QQFaceFile.EIP_CONFIG))
				{
					using (StorageStream stmContent = subStg.CreateStream(EIP_CONFIG_FACE))
					{
						// UTF-8, which ReadEipConfigXml reads back, whatever the system code page.
						byte[] byteContent = Encoding.UTF8.GetBytes(strEipBuilder.ToString());
						stmContent.Write(byteContent, 0, byteContent.Length);
					}
				}
			}
		}


		/// <summary>
		/// Copies the original images of every group into a folder per group.
		/// </summary>
		public void OutputImage(string folderPath)
		{
			OutputImage(folderPath, GroupCollection);
		}

        /// <summary>
        /// A null group throws; an empty group creates no folder.
        /// </summary>
        public void OutputImage(string folderPath, QQFaceGroup group)
        {
			if (group == null)
				throw new ArgumentNullException("group", "不能为空值");

			if (group.QQFaceCollection.Count == 0)
				return;

			List<QQFaceGroup> groupCollection = new List<QQFaceGroup>();
			groupCollection.Add(group);
			OutputImage(folderPath, groupCollection);
        }

        public void OutputImage(string folderPath, IEnumerable<QQFace> faces, QQFaceGroup group)
        {
			if (faces == null)
				throw new ArgumentNullException("faces", "不能为空值。");

			if (group == null)
				throw new ArgumentNullException("group", "不能为空值。");

			QQFaceGroup newGroup = new QQFaceGroup(group.Name);
			// List<QQFace>.AddRange keeps each face's Group; QQFaceCollection.AddRange would move
			// the faces into this detached group.
			((List<QQFace>)newGroup.QQFaceCollection).AddRange(faces);
			List<QQFaceGroup> groupCollection = new List<QQFaceGroup>();
			groupCollection.Add(newGroup);
			OutputImage(folderPath, groupCollection);
        }

		/// <summary>
		/// Only OrgFile is copied, keeping its file name and overwriting a file already there. A
		/// missing source is skipped, and so is a group whose name would lead outside folderPath.
		/// </summary>
		private void OutputImage(string folderPath, IEnumerable<QQFaceGroup> groups)
		{
			if (string.IsNullOrEmpty(folderPath))
				throw new ArgumentNullException("folderPath", "不能为空值。");

			if (groups == null)
				throw new ArgumentNullException("groups", "不能为空值。");

			if (!Directory.Exists(folderPath))
				IOUtils.CreateFolder(folderPath);

			foreach (QQFaceGroup group in groups)
			{
				string tempFolderPath = Path.Combine(folderPath, group.Name) + Path.DirectorySeparatorChar;
				if (!IsInFolder(tempFolderPath, folderPath))
					continue;
				IOUtils.CreateFolder(tempFolderPath);

				foreach (QQFace qqFace in group.QQFaceCollection)
				{
					if (File.Exists(qqFace.OrgFile))
						File.Copy(qqFace.OrgFile, string.Format("{0}{1}", tempFolderPath, Path.GetFileName(qqFace.OrgFile)), true);
				}
			}
		}

		/// <summary>
		/// Deletes the whole shared temp folder with everything any instance extracted; failures
		/// such as a missing folder or a locked file are ignored. Faces still in GroupCollection
		/// then point at deleted files.
		/// </summary>
		public void ClearTemp()
		{
			try
			{
				Directory.Delete(FILEPATH_BASE, true);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Compares full paths case-insensitively after giving the folder a trailing separator, so
		/// "temp2" is not taken as inside "temp". Example: "./temp/../x" resolves outside "./temp/"
		/// and gives false. A path GetFullPath rejects also gives false.
		/// </summary>
		private static bool IsInFolder(string path, string folder)
		{
			try
			{
				string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				return Path.GetFullPath(path).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Copies the image into temp/&lt;group name&gt;/, overwriting a same-named file, and adds
		/// a face for the copy to the held group equal to group; when none is held, it adds group
		/// itself to GroupCollection. Returns null for an invalid path, a null group or a group
		/// name that would leave the temp folder.
		/// </summary>
		public QQFace AddImage(string image, QQFaceGroup group)
		{
			if (!IOUtils.IsValidFilePath(image) || group == null)
				return null;

            QQFace qqFace = null;
			string destFolderPath = Path.Combine(FILEPATH_BASE, group.Name) + Path.DirectorySeparatorChar;
			if (!IsInFolder(destFolderPath, FILEPATH_BASE))
				return null;
			string destFilePath = string.Format("{0}{1}", destFolderPath, Path.GetFileName(image));
            if (!Directory.Exists(destFolderPath))
                IOUtils.CreateFolder(Path.GetDirectoryName(destFilePath));
			File.Copy(image, destFilePath, true);

			int index = GroupCollection.IndexOf(group);
			if (index > -1)
			{
				qqFace = GroupCollection[index].QQFaceCollection.Add(destFilePath);
			}
			else
			{
				qqFace = group.QQFaceCollection.Add(destFilePath);
				GroupCollection.Add(group);
			}
            return qqFace;
		}

		/// <summary>
		/// Copies every image before adding any faces. Two images with the same file name end as
		/// one copy, with both entries naming it. A failing copy throws and leaves earlier copies
		/// behind without faces.
		/// </summary>
		public void AddImage(IEnumerable<string> images, QQFaceGroup group)
		{
			if (images == null || group == null)
				return;

			string destFolderPath = Path.Combine(FILEPATH_BASE, group.Name) + Path.DirectorySeparatorChar;
			if (!IsInFolder(destFolderPath, FILEPATH_BASE))
				return;
			if (!Directory.Exists(destFolderPath))
				IOUtils.CreateFolder(destFolderPath);

			List<string> destImages = new List<string>();
			string destFilePath;
			foreach (string image in images)
			{
				destFilePath = string.Format("{0}{1}", destFolderPath, Path.GetFileName(image));
				File.Copy(image, destFilePath, true);
				destImages.Add(destFilePath);
			}

			int index = GroupCollection.IndexOf(group);
			if (index > -1)
			{
				GroupCollection[index].QQFaceCollection.AddRange(destImages);
			}
			else
			{
				group.QQFaceCollection.AddRange(destImages);
				GroupCollection.Add(group);
			}
		}


		/// <summary>
		/// Swaps the group with the next one: [A,B,C] with A gives [B,A,C]. The last group or an
		/// unknown group stays put.
		/// </summary>
		public void MoveGroupBack(QQFaceGroup group)
		{
			int index = GroupCollection.IndexOf(group);
            if (index > -1 && index < GroupCollection.Count - 1)
            {
                GroupCollection[index] = GroupCollection[index + 1];
                GroupCollection[index + 1] = group;
            }
		}

        /// <summary>
        /// Swaps the group with the previous one; the first group or an unknown group stays put.
        /// </summary>
        public void MoveGroupForward(QQFaceGroup group)
		{
			int index = GroupCollection.IndexOf(group);
            if (index > 0)
            {
                GroupCollection[index] = GroupCollection[index - 1];
                GroupCollection[index - 1] = group;
            }
		}

		/// <summary>
		/// The group's faces go with it.
		/// </summary>
		public void RemoveGroup(QQFaceGroup group)
		{
            if (group == null)
                return;

			if (GroupCollection.Contains(group))
				GroupCollection.Remove(group);
		}

		/// <summary>
		/// Does nothing unless both groups are held.
		/// </summary>
		public void RemoveGroup(QQFaceGroup group, QQFaceGroup destGroup)
		{
            if (group == null || destGroup == null)
                return;

			int index = GroupCollection.IndexOf(group);
			int destIndex = GroupCollection.IndexOf(destGroup);
			if (index < 0 || destIndex < 0)
				return;

			// Moves all faces into destGroup before dropping the group; AddRange sets each face's
			// Group to destGroup.
			GroupCollection[destIndex].QQFaceCollection.AddRange(group.QQFaceCollection);
            // index was found before AddRange, which leaves the group order unchanged, so it still
            // points at group.
            GroupCollection.RemoveAt(index);
		}

        /// <summary>
        /// Removes faces from the given group without looking it up in GroupCollection. Passing the
        /// group's own QQFaceCollection as faces would change it while enumerating, so pass a copy,
        /// as DecompressEip does.
        /// </summary>
        public void RemoveFace(QQFaceGroup group, IEnumerable<QQFace> faces)
        {
            if (group == null || faces == null)
                return;

            foreach (QQFace qqFace in faces)
            {
                group.QQFaceCollection.Remove(qqFace);
            }
        }

		/// <summary>
		/// Finds the held group equal to face.Group and swaps the face with the next one; the last
		/// face, or a face not found, stays put.
		/// </summary>
		public void MoveFaceBack(QQFace face)
		{
            if (face == null)
                return;

			int groupIndex = GroupCollection.IndexOf(face.Group);
			if (groupIndex < 0)
				return;

			int faceIndex = GroupCollection[groupIndex].QQFaceCollection.IndexOf(face);
			if (faceIndex > -1 && faceIndex != GroupCollection[groupIndex].QQFaceCount - 1)
			{
				GroupCollection[groupIndex].QQFaceCollection[faceIndex] = GroupCollection[groupIndex].QQFaceCollection[faceIndex + 1];
                GroupCollection[groupIndex].QQFaceCollection[faceIndex + 1] = face;
			}
		}

		/// <summary>
		/// Example: [a,b,c,d] with b,c moves c to give [a,b,d,c], then b to give [a,d,b,c]. When
		/// the block already ends the group, the last face stays and the one before it swaps past
		/// it, so their order flips.
		/// </summary>
		public void MoveFaceBack(IEnumerable<QQFace> faces)
		{
            if (faces == null)
                return;

			// Faces are moved last to first, so neighbouring faces move back as a block.
			foreach (QQFace qqFace in faces.Reverse())
			{
				MoveFaceBack(qqFace);
			}
		}

		/// <summary>
		/// Swaps the face with the previous one; the first face stays put.
		/// </summary>
		public void MoveFaceForward(QQFace face)
		{
            if (face == null)
                return;

			int groupIndex = GroupCollection.IndexOf(face.Group);
			if (groupIndex < 0)
				return;

			int faceIndex = GroupCollection[groupIndex].QQFaceCollection.IndexOf(face);
			if (faceIndex > 0)
			{
				GroupCollection[groupIndex].QQFaceCollection[faceIndex] = GroupCollection[groupIndex].QQFaceCollection[faceIndex - 1];
                GroupCollection[groupIndex].QQFaceCollection[faceIndex - 1] = face;
			}
		}

        /// <summary>
        /// Faces are moved in the given order, so neighbours given in list order move forward as a
        /// block: [a,b,c,d] with c,d gives [a,c,d,b]. A block already at the start flips its order.
        /// </summary>
        public void MoveFaceForward(IEnumerable<QQFace> faces)
        {
            if (faces == null)
                return;

            foreach (QQFace qqFace in faces)
            {
                MoveFaceForward(qqFace);
            }
        }

		/// <summary>
		/// Only swaps faces of the same group, found by equality in GroupCollection; faces of
		/// different groups, or faces not found, stay where they are.
		/// </summary>
		public void SwapFacePosition(QQFace face1, QQFace face2)
		{
            if (face1 == null || face2 == null)
                return;

            if (face1.Equals(face2))
                return;

			if (face1.Group.Equals(face2.Group))
			{
				int groupIndex = GroupCollection.IndexOf(face1.Group);
				if (groupIndex > -1)
				{
					int faceIndex1 = GroupCollection[groupIndex].QQFaceCollection.IndexOf(face1);
					int faceIndex2 = GroupCollection[groupIndex].QQFaceCollection.IndexOf(face2);
					if (faceIndex1 > -1 && faceIndex2 > -1)
					{
						GroupCollection[groupIndex].QQFaceCollection[faceIndex1] = face2;
						GroupCollection[groupIndex].QQFaceCollection[faceIndex2] = face1;
					}
				}
			}
		}

		/// <summary>
		/// Takes the face from its current group, which need not be held, and appends it to the
		/// held group equal to group. Nothing happens if no such group is held.
		/// </summary>
		public void MoveFaceToGroup(QQFace face, QQFaceGroup group)
		{
            if (face == null || group == null)
                return;

            if (face.Group.Equals(group))
                return;

            int groupIndex = GroupCollection.IndexOf(group);
            if (groupIndex > -1)
            {
                face.Group.QQFaceCollection.Remove(face);
                face.Group = group;
                GroupCollection[groupIndex].QQFaceCollection.Add(face);
            }
		}

		/// <summary>
		/// Faces already in group are skipped; the rest are removed from their old groups and
		/// appended together, in the given order.
		/// </summary>
		public void MoveFaceToGroup(IEnumerable<QQFace> faces, QQFaceGroup group)
		{
            if (faces == null || group == null)
                return;

			int groupIndex = GroupCollection.IndexOf(group);
			if (groupIndex < 0)
				return;

			List<QQFace> destFaceCollection = new List<QQFace>();
			foreach (QQFace face in faces)
			{
				if (!face.Group.Equals(group))
				{
					face.Group.QQFaceCollection.Remove(face);
					face.Group = group;
					destFaceCollection.Add(face);
				}
			}
			GroupCollection[groupIndex].QQFaceCollection.AddRange(destFaceCollection);
		}
	}
}
