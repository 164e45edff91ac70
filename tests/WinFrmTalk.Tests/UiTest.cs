using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The helpers the window tests drive the program's controls with, on the test's own thread as
    /// the UI thread: running the message loop, waiting on it, finding controls and windows, and
    /// reaching non-public fields and methods (import with <c>using static WinFrmTalk.Tests.UiTest;</c>).
    /// </summary>
    internal static class UiTest
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(25);

        /// <summary>Runs the message loop until condition holds (at most Wait).</summary>
        internal static void Until(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow + Wait;
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Pump();
            }
        }

        /// <summary>Runs the message loop until value gives a result, not null nor false (at most Wait).</summary>
        internal static T Until<T>(Func<T> value)
        {
            DateTime end = DateTime.UtcNow + Wait;
            T result;
            while ((result = value()) == null || result is bool b && !b)
            {
                Assert.True(DateTime.UtcNow < end, "timed out");
                Pump();
            }
            return result;
        }

        internal static void Pump()
        {
            for (int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        internal static T Find<T>(Control root) where T : class
        {
            return FindAll<T>(root).First();
        }

        internal static IEnumerable<T> FindAll<T>(Control root) where T : class
        {
            foreach (Control child in root.Controls)
            {
                if (child is T found)
                {
                    yield return found;
                }
                foreach (T inner in FindAll<T>(child))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>The open form of type T that is not disposed and shows, or null.</summary>
        internal static T Window<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => !f.IsDisposed && f.Visible);
        }

        /// <summary>Runs action, answering OK to the confirm prompt it opens.</summary>
        internal static void Answer(Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && f.Text == "提示");
                if (prompt != null)
                {
                    timer.Stop();
                    prompt.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>Runs act while a timer confirms the prompt it opens (FrmBase.ShowPromptBox).</summary>
        internal static void Confirming(Action act)
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal)?.AcceptButton?.PerformClick();
                timer.Start();
                act();
            }
        }

        /// <summary>Calls the control's (non-public) event method with e, as the event would.</summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>Calls a non-public method of target's own type.</summary>
        internal static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>The value of a field of target, declared on its type or a base type.</summary>
        internal static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        internal static object Field(object target, string name)
        {
            return Field<object>(target, name);
        }
    }
}
