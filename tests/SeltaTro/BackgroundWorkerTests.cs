using System.Collections.Generic;
using System.Threading;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    public class BackgroundWorkerTests
    {
        [Fact]
        public void DoWorkRunsOnAThreadAndRaisesProgressThenCompletion()
        {
            var worker = new BackgroundWorker();
            var events = new List<string>();
            var done = new ManualResetEvent(false);
            int caller = Thread.CurrentThread.ManagedThreadId, workerThread = caller;
            worker.DoWork += () => { workerThread = Thread.CurrentThread.ManagedThreadId; worker.ReportProgress(50, "half"); };
            worker.ProgressChanged += (p, s) => events.Add(p + ":" + s);
            worker.WorkComplete += () => { events.Add("complete"); done.Set(); };

            worker.RunWorkerAsync();

            Assert.True(done.WaitOne(5000));
            Assert.NotEqual(caller, workerThread);
            Assert.Equal(new[] { "50:half", "complete" }, events);
        }
    }
}
