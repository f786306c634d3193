/*
 * Stand-in for Mono.Android's Java bridge (Java.Lang, Java.IO, Android.Runtime): plain .NET objects
 * with no JVM behind them. Java.IO.File and FileWriter read and write real files on this machine.
 */
using System;
using System.Threading.Tasks;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
        {
            if (instance == null)
                return null;
            // Only a managed cast in this stub, so it throws unless the object already derives
            // from TResult; Mono.Android's JavaCast can also make a new wrapper of TResult for the
            // same Java object.
            return instance as TResult ?? throw new InvalidCastException($"Unable to convert instance of type '{instance.GetType()}' to type '{typeof(TResult)}'.");
        }
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Does nothing in this stub, unlike Mono.Android, which fills in the app's Resource id
        /// fields at startup.
        /// </summary>
        public static void UpdateIdValues() { }
    }
}

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }
        public IntPtr Handle { get; }
        public virtual void Dispose() { }
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }

        public string AbsolutePath { get; }
        /// <summary>
        /// Gives the absolute path here, whereas java.io.File.getPath returns the path as it was
        /// given.
        /// </summary>
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);

        public bool Mkdirs()
        {
            if (Exists())
                return false;
            System.IO.Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }

    public abstract class Writer : Java.Lang.Object
    {
        public abstract void Write(string str);
        public abstract void Flush();
        public abstract void Close();
        public Task WriteAsync(string str) { Write(str); return Task.CompletedTask; }
        public Task FlushAsync() { Flush(); return Task.CompletedTask; }
        public override void Dispose() => Close();
    }

    public class FileWriter : Writer
    {
        readonly System.IO.StreamWriter writer;

        public FileWriter(File file, bool append)
        {
            try
            {
                writer = new System.IO.StreamWriter(file.AbsolutePath, append);
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
            {
                throw new IOException(e.Message);
            }
        }

        public override void Write(string str) => writer.Write(str);
        public override void Flush() => writer.Flush();
        public override void Close() => writer.Dispose();
    }
}
