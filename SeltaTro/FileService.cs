using System;
using System.Collections.Generic;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using RemObjects.SDK.Server.ClassFactories;
using System.IO;
using RemObjects.SDK.Helpers;
using RemObjects.SDK.Types;

namespace SeltaTro
{
    [StandardClassFactory]
    [Service(Name = "FileService", ActivatorClass = typeof(FileService_Activator), InvokerClass = typeof(FileService_Invoker))]
    public class FileService : Service, IFileService
    {
        private static string LastError;
        private System.ComponentModel.Container components = null;

        public FileService()
        {
            InitializeComponent();
        }

        #region Service Implementation
    
        private void InitializeComponent()
        {

        }

        protected override void Dispose(bool aDisposing)
        {
            if (aDisposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(aDisposing);
        }

        #endregion
        public virtual TFileInfo[] GetDirectory(string SearchPath)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(SearchPath);

                DirectoryInfo[] diList = di.GetDirectories();
                FileInfo[] fileList = di.GetFiles();
                
                List<TFileInfo> dirAndFileList = new List<TFileInfo>();
                for (int i = 0; i < diList.Length; i++)
                {
                    TFileInfo x = new TFileInfo();
                    x.Filename = diList[i].FullName;
                    x.FileSize = 0;
                    x.FileTypeName = "Folder";
                    dirAndFileList.Add(x);
                }
                for (int i = 0; i < fileList.Length; i++)
                {
                    TFileInfo x = new TFileInfo();
                    x.Filename = fileList[i].FullName;
                    x.FileSize = fileList[i].Length;
                    x.FileTypeName = "File";
                    dirAndFileList.Add(x);
                }
                return dirAndFileList.ToArray();
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return null;
            }
        }
        
        public virtual Binary GetFile(string Filename)
        {
            try
            {
                Binary b = new Binary();
                using (FileStream s = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    if (s.Length > 5 * 1024 * 1024)
                        throw new Exception("File is too large; this simple example only suppors files of 5MB or less.\r\nTo transfer larger files, it would be recommended to transfer parts of the file in separate chunks.");

                    StreamHelpers.CopyFromStreamToStream(s, b);
                }
                return b;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return null;
            }
        }
        
        public virtual void PutFile(string Filename, Binary Data)
        {
            try
            {
                if (Data != null)
                {
                    using (FileStream s = new FileStream(Filename, FileMode.Create, FileAccess.Write))
                    {
                        Data.SaveToStream(s);
                        s.Flush();
                        s.Close();
                    }
                    
                }
            }
            catch (Exception e)
            {
                LastError = e.Message;
            }
        }
        
        public virtual void DeleteFile(string Filename)
        {
            try
            {
                File.Delete(Filename);
            }
            catch (Exception e)
            {
                LastError = e.Message;
            }
        }
        
        public virtual void RenameFile(string OriginalFilename, string NewFilename)
        {
            try
            {
                File.Move(OriginalFilename, NewFilename);
            }
            catch (Exception e)
            {
                LastError = e.Message;
            }
        }
        
        public virtual bool DirectoryExists(string Directory)
        {
            try
            {
                return System.IO.Directory.Exists(Directory);
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }
        
        public virtual void CreateDirectory(string Directory)
        {
            try
            {
                System.IO.Directory.CreateDirectory(Directory);
            }
            catch (Exception e)
            {
                LastError = e.Message;
            }
        }
        
        public virtual void DeleteDirectory(string Directory)
        {
            try
            {
                System.IO.Directory.Delete(Directory);
            }
            catch (Exception e)
            {
                LastError = e.Message;
            }
        }
        
        public virtual bool FileExists(string Filename)
        {
            try
            {
                return File.Exists(Filename);
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }
    }
}
