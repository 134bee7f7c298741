// Stand-in for Xamarin.Essentials (pickers): photo and file pickers return the file the host was told to pick.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; }

        public Task<Stream> OpenReadAsync()
        {
            return Task.FromResult<Stream>(File.OpenRead(FullPath));
        }
    }

    public static class MediaPicker
    {
        // HOOK: the path the user picks next (used once); null means the user cancels.
        public static string NextFile { get; set; }

        public static Task<FileResult> PickPhotoAsync()
        {
            return Task.FromResult(Pick());
        }

        internal static FileResult Pick()
        {
            var path = NextFile;
            NextFile = null;
            Console.WriteLine(path == null ? "[Picker] canceled" : $"[Picker] {path}");
            return path == null ? null : new FileResult(path);
        }
    }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync()
        {
            return Task.FromResult(MediaPicker.Pick());
        }
    }
}
