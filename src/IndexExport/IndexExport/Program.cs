/*
 * Indexes every file under the current directory, recursively, into index.txt at that directory's
 * root. Each file other than .exe and .txt files is read fully and hashed with MD5 as lowercase
 * hex. Each becomes one tab-separated line: its path relative to the application's base directory
 * with forward slashes, the hash twice, and its size in bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IndexExport
{
    class Program
    {
        static void Main(string[] args)
        {
            string path = ".";
            FindAllDir(path);
            Console.ReadKey();
        }
        public static void FindAllDir(string FilePath)
        {
            if (FilePath == "" || !Directory.Exists(FilePath))
            {
                Console.WriteLine("请输入正确的文件夹路径");
                return;
            }
            try
            {
                // FileMode.Create truncates any existing index.txt. The file exists before the
                // scan, but the .txt filter in CheckFile keeps it out of its own listing.
                FileStream stream = new FileStream(FilePath + Path.DirectorySeparatorChar + "index.txt", FileMode.Create);
                //包装成可写文本流
                StreamWriter StreamWriterObject = new StreamWriter(stream);
                //取得指定路径下对象
                DirectoryInfo dirInfo = new DirectoryInfo(FilePath);
                //取得指定路径下所有文件子目录文件
                FileInfo[] files = dirInfo.GetFiles("*.*", SearchOption.AllDirectories);
                foreach (FileInfo fi in files)
                {
                    if (CheckFile(fi))
                    {
                        string strMd5 = GetVerifyStringBySingleFile(fi.DirectoryName + Path.DirectorySeparatorChar + fi.Name);
                        //写入数据
                        string FullName = fi.DirectoryName + Path.DirectorySeparatorChar + fi.Name;
                        // The path is relative to the executable's folder, not to FilePath, so
                        // entries line up with the scanned tree only when both are the same
                        // folder.
                        string relativePath = Path.GetRelativePath(AppDomain.CurrentDomain.BaseDirectory, FullName);
                        relativePath = relativePath.Replace("\\", "/");
                        StreamWriterObject.WriteLine(relativePath + "\t" + strMd5 + "\t" + strMd5 + "\t" + fi.Length);
                    }
                }
                //关闭
                StreamWriterObject.Close();
                stream.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // This message is printed even after an exception was caught above.
            Console.WriteLine("生成完成！！！");
        }
        public static bool CheckFile(FileInfo fi)
        {
            // The comparison is case-sensitive, so names such as "A.EXE" or "notes.TXT" are still
            // indexed.
            if (Path.GetExtension(fi.FullName) == ".exe" || Path.GetExtension(fi.FullName) == ".txt")
                return false;
            else
                return true;
        }
        public static string GetVerifyStringBySingleFile(string strPath)
        {
            MemoryStream ms = new MemoryStream();
            byte[] fileBytes = File.ReadAllBytes(strPath);
            if (fileBytes != null)
            {
                ms.Write(fileBytes, 0, fileBytes.Length);
            }
            ms.Seek(0, SeekOrigin.Begin);
            MD5 md5 = MD5.Create();
            string b = HashToString(md5.ComputeHash(ms));
            ms.Close();
            return b;
        }
        private static string HashToString(byte[] hash)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so the 16-byte MD5 digest becomes
                // 32 characters.
                result.Append(hash[i].ToString("x2"));
            }
            return result.ToString();
        }
    }
}
