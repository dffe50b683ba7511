// Stand-in for the Crestron SDK (Crestron.SimplSharp), the host framework that no registry here
// serves: only the members that this project calls, written from those calls.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    public static class CrestronConsole
    {
        public static void PrintLine(string Message)
        {
            Console.WriteLine(Message);
        }

        public static void PrintLine(string Format, params object[] Args)
        {
            Console.WriteLine(Format, Args);
        }
    }

    public class CCriticalSection
    {
        private object sync = new object();

        public void Enter()
        {
            Monitor.Enter(this.sync);
        }

        public void Leave()
        {
            Monitor.Exit(this.sync);
        }
    }

    public delegate void CTimerCallbackFunction(object UserSpecific);

    /// <summary>
    /// Calls back after DueTime milliseconds, then every RepeatPeriod milliseconds.
    /// </summary>
    public class CTimer
    {
        private Timer timer;

        public CTimer(CTimerCallbackFunction CallbackFunction, object UserSpecific, long DueTime, long RepeatPeriod)
        {
            this.timer = new Timer(x => CallbackFunction(x), UserSpecific, DueTime, RepeatPeriod);
        }
    }
}
