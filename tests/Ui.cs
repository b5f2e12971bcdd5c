using System.Diagnostics;
using System.Reflection;

// Windows Forms state is shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DravoVik.Tests
{
    /// <summary>Reaches the private parts of the windows, pumps their messages and answers their boxes.</summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name) => (T)target.GetType().GetField(name, All)!.GetValue(target)!;

        public static object? Call(object target, string name, params object?[] args) => target.GetType().GetMethod(name, All)!.Invoke(target, args);

        public static object? CallStatic(Type type, string name, params object?[] args) => type.GetMethod(name, All)!.Invoke(null, args);

        /// <summary>Creates the editor window as Program does, with its preview timer stopped when it is disposed.</summary>
        public static Form1 Editor(string? fileToOpen = null)
        {
            var form = new Form1(fileToOpen);
            form.Disposed += (s, e) => Get<System.Windows.Forms.Timer>(form, "updateTimer").Stop();
            return form;
        }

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

        /// <summary>
        /// Runs the action on this thread, closing each message box that it opens with the answer
        /// given; returns the boxes as "caption: text".
        /// </summary>
        public static List<string> Answer(Action action, DialogResult answer = DialogResult.OK)
        {
            var boxes = new List<string>();
            using var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in OpenBoxes())
                {
                    boxes.Add(Describe(box));
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            action();
            return boxes;
        }

        /// <summary>
        /// Runs an entry point on a thread of its own, waits for its window, hands it to the check
        /// on that window's thread, closes it, answers the boxes shown and returns them.
        /// </summary>
        public static List<string> RunWindow(string typeName, Func<Form, bool> isWindow, Action<Form> check, bool closeShowsBox = true)
        {
            var main = typeof(Form1).Assembly.GetType(typeName)!.GetMethod("Main", All)!;
            var thread = new Thread(() => main.Invoke(null, main.GetParameters().Length == 0 ? null : new object[] { new string[0] })) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            var window = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.IsHandleCreated && isWindow(f)));
            window.Invoke(new Action(() => check(window)));
            window.BeginInvoke(new Action(window.Close));
            var boxes = new List<string>();
            if (closeShowsBox)
            {
                var box = WaitFor(() => OpenBoxes().FirstOrDefault());
                boxes.Add(Describe(box));
                box.BeginInvoke(new Action(() => box.DialogResult = DialogResult.OK));
            }
            Assert.True(thread.Join(TimeSpan.FromSeconds(20)), typeName + " did not end");
            return boxes;
        }

        /// <summary>Runs the action with the console's output caught, and returns that output.</summary>
        public static string Console(Action action)
        {
            var output = new StringWriter();
            var previous = System.Console.Out;
            System.Console.SetOut(output);
            try { action(); } finally { System.Console.SetOut(previous); }
            return output.ToString();
        }

        private static T WaitFor<T>(Func<T?> find) where T : class
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed < TimeSpan.FromSeconds(20))
            {
                if (find() is T found) return found;
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        private static List<Form> OpenBoxes() =>
            Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList();

        private static string Describe(Form box) => box.Text + ": " + box.GetType().GetField("msgbox_text", All)?.GetValue(box);
    }
}
