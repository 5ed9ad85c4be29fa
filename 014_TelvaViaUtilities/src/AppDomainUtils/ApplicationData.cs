/*
 * Resolves file and folder paths under the user's roaming application-data folder, and a few under
 * the local one or a caller-given folder, creating missing directories along the way. It also
 * reads and writes XML files at those paths through Serializer. Most path builders take the
 * product folder name from Resources, replaced by the AppDomain value stored through
 * ConfigAppDomain under ApplicationData_ProductC59. The sub-product name is resolved the same way,
 * with a second _HACK key that wins when set. The GetFileName family and GetFullPath then apply a
 * FileExistsAction to a file that is already there: keep it, delete it, or pick a free numbered
 * name. The serialize, delete, rename and copy helpers go through those resolvers, and the Revit
 * helpers edit the application's library path table.
 */
using Ac.Products;
using TelvaVia.Utilities.Properties;
using TelvaVia.Utilities.SerializationUtils;
using System;
using System.Collections.Generic;
using System.IO;

namespace TelvaVia.Utilities.AppDomainUtils
{
    /// <summary>
    /// Only static members and no fields; all shared configuration lives in AppDomain data slots
    /// read through ConfigAppDomain.GetValue.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// Boolean shorthand: true maps to FileExistsAction.Delete and false to None, so an
        /// existing file is either removed or left in place with its path returned.
        /// </summary>
        public static string GetFileName(string FileName, bool DeleteIfExist)
        {
            return GetFileName(FileName, DeleteIfExist
                ? FileExistsAction.Delete
                : FileExistsAction.None);
        }

        /// <summary>
        /// Same true/false mapping as GetFileName, but the file sits directly in the product folder
        /// with no sub-product level.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
        {
            return GetFileNameInToolsFolder(FileName, DeleteIfExist
                ? FileExistsAction.Delete
                : FileExistsAction.None);
        }

        /// <summary>
        /// Builds AppData\product\subproduct and creates nothing;
        /// GetFolderInApplicationDataAndToolFolder adds creation on top of this path.
        /// </summary>
        public static string GetApplicationDataAndToolFolder()
        {
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string productName = Resources.ApplicationData_ProductC59;
            string subProductName = Resources.ApplicationData_SubProductC59;

            // An AppDomain value stored by ConfigAppDomain.InitAppDomain replaces the resource
            // default; GetValue hands back the default when the key is unset.
            productName = ConfigAppDomain.GetValue("ApplicationData_ProductC59", productName);

            subProductName = ConfigAppDomain.GetValue("ApplicationData_SubProductC59", subProductName);
            // Read after the regular key, so a value under the _HACK key wins over both the
            // resource and the regular override.
            subProductName = ConfigAppDomain.GetValue("ApplicationData_SubProductC59_HACK", subProductName);

            // Path.Combine keeps backslashes inside the names, so a product or sub-product name
            // may stand for several folder levels.
            string driverFolder = Path.Combine(productName, subProductName);

            string driverPath = Path.Combine(user_AppData, driverFolder);
            return driverPath;
        }

        /// <summary>
        /// Returns the folderName subfolder of the product/sub-product folder, creating it through
        /// InputOutputUtilities unless createIfNotExist is false.
        /// </summary>
        public static string GetFolderInApplicationDataAndToolFolder(string folderName, bool createIfNotExist = true)
        {
            string filesPath = GetApplicationDataAndToolFolder();
            filesPath = Path.Combine(filesPath, folderName);
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(filesPath))
            {
                InputOutputUtilities.CreateDirectory(filesPath);
            }
            return filesPath;
        }

        /// <summary>
        /// Uses toolName in place of the configured sub-product, so no sub-product key is read; the
        /// folder is created only when createIfNotExist is true.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string toolName, bool createIfNotExist = false)
        {
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string productName = Resources.ApplicationData_ProductC59;
            productName = ConfigAppDomain.GetValue("ApplicationData_ProductC59", productName);

            string subProductName = toolName;

            string driverFolder = Path.Combine(productName, subProductName);

            string driverPath = Path.Combine(user_AppData, driverFolder);
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(driverPath))
            {
                InputOutputUtilities.CreateDirectory(driverPath);
            }
            return driverPath;
        }

        /// <summary>
        /// Plain AppData\t4rName\toolWithVersionName with no configuration lookup and no directory
        /// creation.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string t4rName, string toolWithVersionName)
        {
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(user_AppData, t4rName, toolWithVersionName);
        }

        /// <summary>
        /// Product-level folder only, for example AppData\Product when no AppDomain key overrides
        /// the resource name; nothing is created.
        /// </summary>
        public static string GetApplicationData()
        {
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string productName = Resources.ApplicationData_ProductC59;
            productName = ConfigAppDomain.GetValue("ApplicationData_ProductC59", productName);
            return Path.Combine(user_AppData, productName);
        }

        /// <summary>
        /// Policy for a target file that already exists; the resolvers consult it only when
        /// File.Exists is true for the computed path.
        /// </summary>
        public enum FileExistsAction
        {
            /// <summary>
            /// The existing file is kept and its path is returned unchanged, which is what the read
            /// helpers rely on.
            /// </summary>
            None,
            /// <summary>
            /// The existing file is removed through InputOutputUtilities before the path is
            /// returned.
            /// </summary>
            Delete,
            /// <summary>
            /// Tries File.Delete first; if that throws, for example on a locked file, the same
            /// numbered-name search as AddIndex picks the result.
            /// </summary>
            DeleteOrAddIndex,
            /// <summary>
            /// Keeps the existing file and returns the first free name with a number inserted
            /// before the extension, starting at 1.
            /// </summary>
            AddIndex,
        }

        /// <summary>
        /// Main resolver. It places FileName under AppData\product\subproduct, creates the missing
        /// folder levels, then applies fileExistsAction. The returned path can differ from the
        /// requested name when a number is added.
        /// </summary>
        public static string GetFileName(string FileName, FileExistsAction fileExistsAction)
        {
            // The prepared name, not the raw argument, is what the path split and the numbered
            // fallbacks below work on.
            FileName = Utilities.StringUtils.PrepareFileName(FileName);
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string productName = Resources.ApplicationData_ProductC59;
            string subProductName = Resources.ApplicationData_SubProductC59;

            productName = ConfigAppDomain.GetValue("ApplicationData_ProductC59", productName);

            subProductName = ConfigAppDomain.GetValue("ApplicationData_SubProductC59", subProductName);
            subProductName = ConfigAppDomain.GetValue("ApplicationData_SubProductC59_HACK", subProductName);

            string driverFolder = Path.Combine(productName, subProductName);

            // FileName may carry its own subfolders, for example Logs\a.txt. Splitting the
            // combined path moves Logs into driverFolder so that level is created below, and
            // leaves onlyName as a.txt.
            string completePath = Path.Combine(driverFolder, FileName);

            string onlyName = Path.GetFileName(completePath);
            driverFolder = Path.GetDirectoryName(completePath);

            string driverPath = Path.Combine(user_AppData, driverFolder);

            string filePath = string.Empty;
            // Only when the full folder is missing, the relative chain is walked one
            // backslash-separated segment at a time below AppData, and each absent level is
            // created in order.
            if (!Directory.Exists(driverPath))
            {
                string[] paths = driverFolder.Split('\\');
                string Folder = user_AppData;

                foreach (string path in paths)
                {
                    Folder = Path.Combine(Folder, path);
                    if (!Directory.Exists(Folder))
                    {
                        Directory.CreateDirectory(Folder);
                    }
                }
            }
            filePath = driverPath + "\\" + onlyName;

            if (File.Exists(filePath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(filePath);
                        break;

                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception)
                        {
                            // Worked example: report.xml exists and cannot be deleted, and
                            // report1.xml also exists. The loop tests report1.xml, then
                            // report2.xml, which is free, and returns that path. Nothing is
                            // created at the new name.
                            int counter2 = 1;
                            do
                            {
                                // Built from FileName's base name and extension only, so any
                                // subfolder part is dropped; the numbered file lands directly in
                                // driverPath, which already includes those subfolders.
                                string newName = Path.GetFileNameWithoutExtension(FileName)
                                                + counter2.ToString()
                                                + Path.GetExtension(FileName);
                                filePath = Path.Combine(driverPath, newName);
                                counter2++;
                            } while (File.Exists(filePath));
                        }
                        break;

                    case FileExistsAction.AddIndex:
                        // The counter restarts at 1 on every call, and the do-while builds a name
                        // before testing it, so the unnumbered name is never returned in this
                        // case.
                        int counter = 1;
                        do
                        {
                            string newName = Path.GetFileNameWithoutExtension(FileName)
                                            + counter.ToString()
                                            + Path.GetExtension(FileName);
                            filePath = Path.Combine(driverPath, newName);
                            counter++;
                        } while (File.Exists(filePath));
                        break;
                }
            }

            return filePath;
        }

        /// <summary>
        /// Variant under the local, non-roaming AppData folder with a caller-chosen Folder that may
        /// span several backslash-separated levels, each created in turn. Only the Delete action
        /// has an effect here; any other value returns the path of the existing file unchanged.
        /// </summary>
        public static string GetFileNameInUserLocal(string Folder, string FileName, FileExistsAction fileExistsAction)
        {
            string userAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            string driverPath = Path.Combine(userAppData, Folder);
            if (!Directory.Exists(driverPath))
            {
                var paths = Folder.Split('\\');
                string tempfolder = userAppData;

                for (int i = 0; i < paths.Length; i++)
                {
                    tempfolder += "\\" + paths[i];
                    if (!Directory.Exists(tempfolder))
                    {
                        Directory.CreateDirectory(tempfolder);
                    }
                }
            }
            string filePath = Path.Combine(driverPath, FileName);
            if (File.Exists(filePath) && fileExistsAction == FileExistsAction.Delete)
            {
                InputOutputUtilities.DeleteFile(filePath);
            }

            return filePath;
        }

        /// <summary>
        /// Places FileName under an explicit Folder. When Folder is missing it is created, then
        /// each directory part of FileName is created below it; for example, sub\x.txt creates
        /// Folder\sub. The existing-file policy matches GetFileName.
        /// </summary>
        public static string GetFileNameInFolder(string FileName, string Folder, FileExistsAction fileExistsAction)
        {
            string driverPath = Folder;
            if (!Directory.Exists(driverPath))
            {
                var paths = FileName.Split('\\');
                string tempfolder = Folder;
                // Skips creating the root when Folder is null or empty.
                if (!string.IsNullOrEmpty(tempfolder))
                {
                    Directory.CreateDirectory(tempfolder);
                }

                // Stops before the last segment, because that segment is the file name rather than
                // a folder.
                for (int i = 0; i < paths.Length - 1; i++)
                {
                    tempfolder += "\\" + paths[i];
                    if (!Directory.Exists(tempfolder))
                    {
                        Directory.CreateDirectory(tempfolder);
                    }
                }
            }

            string filePath = driverPath + "\\" + FileName;

            if (File.Exists(filePath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(filePath);
                        break;

                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception)
                        {
                            int counter2 = 1;
                            do
                            {
                                string newName = Path.GetFileNameWithoutExtension(FileName)
                                                + counter2.ToString()
                                                + Path.GetExtension(FileName);
                                filePath = Path.Combine(driverPath, newName);
                                counter2++;
                            } while (File.Exists(filePath));
                        }
                        break;

                    case FileExistsAction.AddIndex:
                        int counter = 1;
                        do
                        {
                            string newName = Path.GetFileNameWithoutExtension(FileName)
                                            + counter.ToString()
                                            + Path.GetExtension(FileName);
                            filePath = Path.Combine(driverPath, newName);
                            counter++;
                        } while (File.Exists(filePath));
                        break;
                }
            }
            return filePath;
        }

        /// <summary>
        /// Returns only the product folder name (the resource default or the AppDomain override),
        /// without any surrounding path.
        /// </summary>
        public static string GetToolNameFolderName()
        {
            string productName = Resources.ApplicationData_ProductC59;
            productName = ConfigAppDomain.GetValue("ApplicationData_ProductC59", productName);
            return productName;
        }

        /// <summary>
        /// Returns Folder\FolderName, and creates each backslash-separated level of FolderName
        /// under Folder in turn when the full path does not exist yet.
        /// </summary>
        public static string GetFolderNameInFolder(string FolderName, string Folder, FileExistsAction fileExistsAction)
        {
            string driverPath = Path.Combine(Folder, FolderName);
            if (!Directory.Exists(driverPath))
            {
                var paths = FolderName.Split('\\');
                string tempfolder = Folder;

                for (int i = 0; i < paths.Length; i++)
                {
                    tempfolder += "\\" + paths[i];
                    if (!Directory.Exists(tempfolder))
                    {
                        Directory.CreateDirectory(tempfolder);
                    }
                }
            }

            return driverPath;
        }

        /// <summary>
        /// Like GetFileName, but without the sub-product level and without splitting subfolders out
        /// of FileName. The product name itself may span several levels, each created under
        /// AppData.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, FileExistsAction fileExistsAction)
        {
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string productName = Resources.ApplicationData_ProductC59;
            productName = ConfigAppDomain.GetValue("ApplicationData_ProductC59", productName);
            string driverPath = Path.Combine(user_AppData, productName);
            if (!Directory.Exists(driverPath))
            {
                var paths = productName.Split('\\');
                string tempfolder = user_AppData;

                for (int i = 0; i < paths.Length; i++)
                {
                    tempfolder += "\\" + paths[i];
                    if (!Directory.Exists(tempfolder))
                    {
                        Directory.CreateDirectory(tempfolder);
                    }
                }
            }

            string filePath = driverPath + "\\" + FileName;

            if (File.Exists(filePath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(filePath);
                        break;

                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception)
                        {
                            int counter2 = 1;
                            do
                            {
                                string newName = Path.GetFileNameWithoutExtension(FileName)
                                                + counter2.ToString()
                                                + Path.GetExtension(FileName);
                                filePath = Path.Combine(driverPath, newName);
                                counter2++;
                            } while (File.Exists(filePath));
                        }
                        break;

                    case FileExistsAction.AddIndex:
                        int counter = 1;
                        do
                        {
                            string newName = Path.GetFileNameWithoutExtension(FileName)
                                            + counter.ToString()
                                            + Path.GetExtension(FileName);
                            filePath = Path.Combine(driverPath, newName);
                            counter++;
                        } while (File.Exists(filePath));
                        break;
                }
            }

            return filePath;
        }

        /// <summary>
        /// Writes the object to the named file in the product/sub-product folder; resolving with
        /// true creates the folder chain and removes an existing copy before writing.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName)
        {
            string filePath = GetFileName(sFileName, true);
            Serializer.SerializeXml(oSerializationObject, filePath);
        }

        /// <summary>
        /// Explicit product and sub-product folders bypass the configured names. The folder chain
        /// is created level by level, and GetFullPath with Delete removes an existing file before
        /// the write.
        /// </summary>
        public static void SerializeXml(object oSerializationObject, string sFileName, string productFolder, string subProductFolder)
        {
            string driverFolder = Path.Combine(productFolder, subProductFolder);

            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string driverPath = Path.Combine(user_AppData, driverFolder);

            if (!Directory.Exists(driverPath))
            {
                string[] paths = driverFolder.Split('\\');
                string fol = user_AppData;

                for (int i = 0; i < paths.Length; i++)
                {
                    fol += "\\" + paths[i];
                    if (!Directory.Exists(fol))
                    {
                        Directory.CreateDirectory(fol);
                    }
                }
            }

            string filePath = GetFullPath(driverPath, sFileName, FileExistsAction.Delete);
            Serializer.SerializeXml(oSerializationObject, filePath);
        }

        /// <summary>
        /// Resolving with true applies the Delete policy, so the file is removed during path
        /// resolution, and the resolved path is then handed to InputOutputUtilities.DeleteFile.
        /// </summary>
        public static void DeleteFile(string sFileName)
        {
            InputOutputUtilities.DeleteFile(GetFileName(sFileName, true));
        }

        /// <summary>
        /// Returns null when the file is absent. Resolving with false creates missing folders but
        /// leaves any file untouched. Serializer runs with caching off and without the
        /// CanDeserialize check, and its exceptions are not caught here.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName)
        {
            string sFilePath = GetFileName(sFileName, false);
            if (File.Exists(sFilePath))
                return Serializer.DeserializeXml(oSerializationClass, sFilePath, caching: false, useCanDeserializeToCheck: false);
            return null;
        }

        /// <summary>
        /// Reads from AppData\productFolder\subProductFolder without creating folders, and returns
        /// null when the file is missing.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName, string productFolder, string subProductFolder)
        {
            string driverFolder = Path.Combine(productFolder, subProductFolder);
            string sFilePath = GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), driverFolder), sFileName, FileExistsAction.None);
            if (File.Exists(sFilePath))
                return Serializer.DeserializeXml(oSerializationClass, sFilePath, caching: false, useCanDeserializeToCheck: false);

            return null;
        }

        /// <summary>
        /// Path only: no directory creation and no change to an existing file.
        /// </summary>
        public static string GetFilePath(string sFileName, string productFolder, string subProductFolder)
        {
            string driverFolder = Path.Combine(productFolder, subProductFolder);
            return GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), driverFolder), sFileName, FileExistsAction.None);
        }

        /// <summary>
        /// Core existing-file policy for a folder supplied by the caller. It joins folder and
        /// FileName with a backslash and applies fileExistsAction; the folder itself is neither
        /// checked nor created.
        /// </summary>
        public static string GetFullPath(string folder, string FileName, FileExistsAction fileExistsAction)
        {
            string filePath = folder + "\\" + FileName;

            if (File.Exists(filePath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(filePath);
                        break;

                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            File.Delete(filePath);
                        }
                        catch (Exception)
                        {
                            int counter2 = 1;
                            do
                            {
                                string newName = Path.GetFileNameWithoutExtension(FileName)
                                                + counter2.ToString()
                                                + Path.GetExtension(FileName);
                                filePath = Path.Combine(folder, newName);
                                counter2++;
                            } while (File.Exists(filePath));
                        }
                        break;

                    case FileExistsAction.AddIndex:
                        int counter = 1;
                        do
                        {
                            string newName = Path.GetFileNameWithoutExtension(FileName)
                                            + counter.ToString()
                                            + Path.GetExtension(FileName);
                            filePath = Path.Combine(folder, newName);
                            counter++;
                        } while (File.Exists(filePath));
                        break;
                }
            }

            return filePath;
        }

        /// <summary>
        /// Probes write access by creating, writing and deleting a test_Permissions.txt file, and
        /// returns false on any exception. Product and sub-product names come straight from
        /// Resources here, without the AppDomain overrides. When that folder does not exist, the
        /// AppData root is probed instead.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder()
        {
            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            string productName = Resources.ApplicationData_ProductC59;
            string subProductName = Resources.ApplicationData_SubProductC59;

            string driverFolder = Path.Combine(productName, subProductName);

            string driverPath = Path.Combine(user_AppData, driverFolder);

            if (Directory.Exists(driverPath))
            {
                string fileName = "\\test_Permissions.txt";
                string filePath = driverPath + fileName;

                try
                {
                    // FileMode.Create overwrites a leftover test file of the same name, so an
                    // earlier probe's file does not make this one fail.
                    using (FileStream stream = new FileStream(filePath, System.IO.FileMode.Create))
                    {
                        using (TextWriter textWriter = new StreamWriter(stream))
                        {
                            textWriter.WriteLine("some text");
                        }
                    }

                    File.Delete(filePath);
                }
                catch (System.UnauthorizedAccessException)
                {
                    return false;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
            {
                string filePath = user_AppData + "\\test_Permissions.txt";

                try
                {
                    using (FileStream stream = new FileStream(filePath, System.IO.FileMode.Create))
                    {
                        using (TextWriter textWriter = new StreamWriter(stream))
                        {
                            textWriter.WriteLine("sometext");
                        }
                    }
                    File.Delete(filePath);
                }
                catch (System.UnauthorizedAccessException)
                {
                    return false;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same probe in a caller-given folder; a folder that does not exist is not probed and
        /// yields true.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
        {
            string fileName = folder + "\\test_Permissions.txt";

            if (Directory.Exists(folder))
            {
                try
                {
                    using (FileStream stream = new FileStream(fileName, System.IO.FileMode.Create))
                    {
                        using (TextWriter textWriter = new StreamWriter(stream))
                        {
                            textWriter.WriteLine("some text");
                        }
                    }

                    File.Delete(fileName);
                }
                catch (System.UnauthorizedAccessException)
                {
                    return false;
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Like DeserializeXml(Type, string), but any exception from path resolution or
        /// deserialization also becomes null, so an unreadable file looks the same as a missing
        /// one.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string sFileName, bool catchExceptions)
        {
            try
            {
                string sFilePath = GetFileName(sFileName, false);
                if (File.Exists(sFilePath))
                    return Serializer.DeserializeXml(oSerializationClass, sFilePath, caching: false, useCanDeserializeToCheck: false);
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// cheks only if file exists and use regular deserialize
        /// </summary>
        /// <param name="oSerializationClass"></param>
        /// <param name="fullPath">if using custom folder and not isolated storage</param>
        /// <returns></returns>
        public static object DeserializeXmlFromPath(Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
        {
            // No folder resolution: fullPath is used as given, and useCanDeserializeToCheck is
            // passed straight to Serializer.
            if (File.Exists(fullPath))
                return Serializer.DeserializeXml(oSerializationClass, fullPath, caching: false, useCanDeserializeToCheck: useCanDeserializeToCheck);
            return null;
        }

        /// <summary>
        /// Path lookup with the None policy; GetFileName still creates any missing folders on the
        /// way.
        /// </summary>
        public static string GetFilePath(string sFileName)
        {
            return GetFileName(sFileName, false);
        }

        /// <summary>
        /// Both names resolve inside the product/sub-product folder. The target is resolved with
        /// Delete, so an existing file there is gone before File.Copy, which does not overwrite.
        /// The source is deleted only after the copy succeeds. Any failure is ignored, leaving
        /// whichever files exist at that point.
        /// </summary>
        public static void RenameFile(string pathOld, string pathNew)
        {
            try
            {
                string oldFilePath = GetFileName(pathOld, false);
                string newFilePath = GetFileName(pathNew, true);
                File.Copy(oldFilePath, newFilePath);
                File.Delete(oldFilePath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes to fullPath as given, with no folder creation and no existing-file handling.
        /// </summary>
        public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
        {
            Serializer.SerializeXml(oSerializationObject, fullPath);
        }

        /// <summary>
        /// Path only; nothing is created.
        /// </summary>
        public static string GetFolderPath(string productFolder, string subProductFolder)
        {
            string driverFolder = Path.Combine(productFolder, subProductFolder);

            string user_AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            return Path.Combine(user_AppData, driverFolder);
        }

        /// <summary>
        /// Any exception from File.Delete is swallowed, so a missing or locked file passes
        /// silently.
        /// </summary>
        public static void DeleteFileByFullPath(string fullPath)
        {
            try
            {
                File.Delete(fullPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies into the product/sub-product folder under destinationFileName, deleting any
        /// existing file there first. Returns the new path, or an empty string when the copy
        /// throws.
        /// </summary>
        public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
        {
            string outFilename = GetFileName(destinationFileName, true);
            try
            {
                File.Copy(sourceFullFileName, outFilename);
                return outFilename;
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Registers libraryPath under the key formed by T4B plus displayName. Entries for the
        /// bare, T4B and T4R names are removed first, then the table is read again. An entry
        /// already holding the prefixed key is replaced only when its path differs; otherwise the
        /// new pair is added and the table is written back.
        /// </summary>
        public static void SetLibraryPaths(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
        {
            RemoveFromLibraryPath(application, displayName);
            IDictionary<string, string> paths = application.ControlledApplication.GetLibraryPaths();

            displayName = "T4B " + displayName;

            foreach (KeyValuePair<string, string> path in paths)
            {
                if (path.Key.Equals(displayName))
                {
                    if (!path.Value.Equals(libraryPath))
                    {
                        // The method returns right after this change, so editing paths inside the
                        // foreach never continues the enumeration.
                        paths.Remove(path);
                        paths.Add(displayName, libraryPath);
                        application.ControlledApplication.SetLibraryPaths(paths);
                    }
                    return;
                }
            }
            paths.Add(displayName, libraryPath);
            application.ControlledApplication.SetLibraryPaths(paths);
        }

        public static void RemoveLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
        {
        }

        /// <summary>
        /// Removes any entry keyed by the bare displayName or by it with the T4B or T4R prefix. The
        /// table is written back only if something was removed, and exceptions are swallowed.
        /// </summary>
        public static void RemoveFromLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName)
        {
            try
            {
                IDictionary<string, string> paths = application.ControlledApplication.GetLibraryPaths();

                var key = "T4B " + displayName;
                bool isRemoved = false;
                if (paths.ContainsKey(displayName))
                {
                    paths.Remove(displayName);
                    isRemoved = true;
                }
                if (paths.ContainsKey(key))
                {
                    paths.Remove(key);
                    isRemoved = true;
                }

                key = "T4R " + displayName;
                if (paths.ContainsKey(key))
                {
                    paths.Remove(key);
                    isRemoved = true;
                }
                if (isRemoved)
                {
                    application.ControlledApplication.SetLibraryPaths(paths);
                }
            }
            catch
            { }
        }
    }
}
