// Stand-in for Visual Studio: does the shell's part in loading a package and no more.
using DotNet6VSAPITemplateWithNuget;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Threading;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace VsHost
{
    public static class Shell
    {
        /// <summary>Loads the package registered under <paramref name="guid"/>; returns whether its initialization ended on the calling (UI) thread.</summary>
        public static bool LoadPackage(Guid guid, CancellationToken cancellationToken)
        {
            var type = typeof(DotNet6VSAPITemplateWithNugetPackage).Assembly.GetTypes()
                .SingleOrDefault(t => t.GUID == guid && t.IsDefined(typeof(PackageRegistrationAttribute)))
                ?? throw new ArgumentException($"No package is registered under {guid:B}.");
            var uiThread = Thread.CurrentThread;
            var context = new JoinableTaskContext(uiThread, new UiSynchronizationContext());
            typeof(ThreadHelper).GetField("_joinableTaskContextCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, context);
            var package = Activator.CreateInstance(type);
            var initialize = type.GetMethod("InitializeAsync", BindingFlags.NonPublic | BindingFlags.Instance);
            Thread endedOn = null;
            return context.Factory.Run(async () =>
            {
                Task task = null;
                var background = new Thread(() =>
                {
                    task = (Task)initialize.Invoke(package, new object[] { cancellationToken, null });
                    task.ContinueWith(_ => endedOn = Thread.CurrentThread, TaskContinuationOptions.ExecuteSynchronously);
                });
                background.Start();
                background.Join();
                await task;
                return endedOn == uiThread;
            });
        }

        static void Main(string[] args)
        {
            var guid = new Guid(args.Length > 0 ? args[0] : DotNet6VSAPITemplateWithNugetPackage.PackageGuidString);
            Console.WriteLine($"Package {guid:B} initialized, ended on the UI thread: {LoadPackage(guid, CancellationToken.None)}");
        }

        // The UI thread's work reaches it through JoinableTaskFactory.Run, not through Post.
        class UiSynchronizationContext : SynchronizationContext
        {
            /// <summary>
            /// Callbacks posted here are dropped and never run, whereas the base
            /// SynchronizationContext.Post queues them to the thread pool.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { }
        }
    }
}
