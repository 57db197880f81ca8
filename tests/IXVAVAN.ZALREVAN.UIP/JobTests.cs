// Tests of the parts of the plug-in's jobs that run without WPF: the close's async result.
using System;
using IXVAVAN.ZALREVAN.UIP;
using Xunit;

namespace ZALREVAN.Tests.UIP
{
    public class JobTests
    {
        [Fact]
        public void CloseResultCompletesOnceAndCarriesTheOutcome()
        {
            // Records the IAsyncResult that closed's completion callback receives.
            IAsyncResult called = null;
            using (ManualAsyncResult<bool> closed = new ManualAsyncResult<bool>(R => called = R, "state"))
            using (ManualAsyncResult<bool> failed = new ManualAsyncResult<bool>(null, null))
            {
                // Result throws InvalidOperationException until the operation has completed.
                Assert.Throws<InvalidOperationException>(() => closed.Result);

                closed.ReportCompletion(true);
                // failed has no callback, so completing it must work with a null callback.
                failed.ReportFailure(new TimeoutException());

                // The callback was given the operation itself.
                Assert.Same(closed, called);
                Assert.True(closed.IsCompleted && closed.AsyncWaitHandle.WaitOne(0) && closed.Result);
                Assert.True(failed.AsyncWaitHandle.WaitOne(0));
                // Result rethrows the exception that ReportFailure stored.
                Assert.Throws<TimeoutException>(() => failed.Result);
            }
        }
    }
}
