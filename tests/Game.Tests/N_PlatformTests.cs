using System.Threading;
using Nirvana;
using UnityEngine;
using Xunit;

public class N_PlatformTests
{
    [Fact]
    public void N11_PostTask_from_another_thread_runs_on_the_main_thread()
    {
        Engine.Reset();
        Engine.Start("none");
        int mainThread = Thread.CurrentThread.ManagedThreadId, ranOn = -1;
        var worker = new Thread(() => ToMainThread.PostTask(() => ranOn = Thread.CurrentThread.ManagedThreadId));
        worker.Start();
        worker.Join();
        Assert.Equal(-1, ranOn);
        Engine.Step();
        Assert.Equal(mainThread, ranOn);
    }
}
