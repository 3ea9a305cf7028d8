/*
 * Computes, for each requested folder, the total byte size of every file beneath it along with
 * file and subfolder counts, and prints all results on one line. Main takes the folder list either
 * from a file split on '\x0003' or from a single directory argument. DirSearch accumulates totals
 * in public fields across its recursive calls, so Main resets it before each folder.
 */
using System;
using System.IO;

namespace FolderStats
{
    class DirSearch
    {
        public long size_result;
        public long num_files;
        public long num_folders;

        public DirSearch()
        {
            size_result = 0;
            num_files = 0;
            num_folders = 0;
        }

        public void search(string root)
        {
            foreach (var subDir in Directory.GetDirectories(root))
            {
                // The root itself is not counted, but subfolders at every depth are; a root
                // containing A, which contains B, gives 2.
                num_folders += 1;
                search(subDir);                
            }
            foreach (var file in Directory.GetFiles(root))
            {
                num_files += 1;
                size_result += new FileInfo(file).Length;
            }
        }

        public void reset()
        {
            size_result = 0;
            num_files = 0;
            num_folders = 0;
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            var sizeCalc = new DirSearch();
            string outputString = "";
            
            if(args.Length != 2)
            {
                Console.WriteLine("Usage: foldersize.exe --mode \"path\"");
                return;
            }
            
            string[] folders;   
            if(args[0] == "--filelist")
            {
                string folderstring = File.ReadAllText(args[1]);
                folders = folderstring.Split('\x0003');
            }
            else if(args[0] == "--directory")
            {
                folders = new string[1] { args[1] };
            }
            else
            {
                // An unrecognised mode yields an empty path, which makes the search throw, so that
                // folder's entry becomes "null;;;".
                folders = new string[1] { "" };
            }
            
            
            for(int i = 0; i < folders.Length; i++)
            {
                // Without this, totals from earlier folders would carry into the next record.
                sizeCalc.reset();
                try
                {
                    sizeCalc.search(folders[i]);
                    string size = sizeCalc.size_result.ToString();
                    string num_files = sizeCalc.num_files.ToString();
                    string num_folders = sizeCalc.num_folders.ToString();
                    outputString = outputString + "size=" + size + ";numfiles=" + num_files + ";numfolders=" + num_folders + ";;;";
                }
                catch
                {
                    // Any exception anywhere in the tree discards that folder's partial totals,
                    // while the other records still print.
                    outputString = outputString + "null;;;";
                }
            }

            Console.WriteLine(outputString);
            return;
        }
    }
}
