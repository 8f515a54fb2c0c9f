// Stand-in for XNA's Microsoft.Xna.Framework.Storage: a storage device is a real folder on this
// machine. Its root is a setting: the FIREFLY_STORAGE_ROOT environment variable, else a folder
// in the user's local application data; StorageDevice.RootPath may also be set directly.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string RootPath = Environment.GetEnvironmentVariable("FIREFLY_STORAGE_ROOT")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FireflyStorage");

        readonly string root;

        public StorageDevice(string root)
        {
            this.root = root;
            Directory.CreateDirectory(root);
        }

        /// <summary>
        /// The device stays connected while its folder exists.
        /// </summary>
        public bool IsConnected
        {
            get { return Directory.Exists(root); }
        }

        public StorageContainer OpenContainer(string titleName)
        {
            string path = System.IO.Path.Combine(root, titleName);
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    public class StorageContainer : IDisposable
    {
        public StorageContainer(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }

        public void Dispose()
        {
        }
    }
}
