using System.Diagnostics;
using System.Reflection;

// Windows Forms state is shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DravoVik.Tests
{
    /// <summary>Reaches the private parts of the windows, and pumps their messages.</summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name) => (T)target.GetType().GetField(name, All)!.GetValue(target)!;

        public static object? Call(object target, string name, params object?[] args) => target.GetType().GetMethod(name, All)!.Invoke(target, args);

        /// <summary>Processes messages and timers for the given time.</summary>
        public static void Pump(int milliseconds)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
