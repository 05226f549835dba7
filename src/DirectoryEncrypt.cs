/*
 * Encrypts or decrypts every file in a directory tree with one password, one file at a time
 * through FileEncrypt, which reports progress within each file. After each file, the directory
 * callback gets the total file count and how many files are done.
 */
using System;
using System.IO;

namespace EncryptFile.Utils
{
    public delegate void RefreshDirProgress(int max, int value);

    public class DirectoryEncrypt
    {
        public static void EncryptDirectory(string dirPath,string pwd, RefreshDirProgress refreshDirProgress, global::Utils.RefreshFileProgress refreshFileProgress)
        {
            // The list includes subdirectories and is fixed before the loop starts, so files that
            // appear later are not processed.
            String[] Files = Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories);
            for (int x = 0; x < Files.Length; x++)
            {
                global::Utils.FileEncrypt.EncryptFile(Files[x], pwd, refreshFileProgress);
                // With 4 files the callback gets (4,1) through (4,4); an empty tree never calls
                // it.
                refreshDirProgress(Files.Length, x + 1);
            }
        }

        public static void DecryptDirectory(string dirPath, string pwd, RefreshDirProgress refreshDirProgress, global::Utils.RefreshFileProgress refreshFileProgress)
        {
            String[] Files = Directory.GetFiles(dirPath, "*", SearchOption.AllDirectories);
            for (int x = 0; x < Files.Length; x++)
            {
                global::Utils.FileEncrypt.DecryptFile(Files[x], pwd, refreshFileProgress);
                refreshDirProgress(Files.Length, x + 1);
            }
        }
    }
}
