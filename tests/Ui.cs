using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>Drives the client's forms as a user would: their handlers, fields and message loop.</summary>
	public static class Ui
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static T Get<T>(object form, string field)
		{
			return (T)form.GetType().GetField(field, All).GetValue(form);
		}

		public static void SetStatic(Type type, string field, object value)
		{
			type.GetField(field, All).SetValue(null, value);
		}

		public static void Type(object form, string field, string text)
		{
			Get<Control>(form, field).Text = text;
		}

		public static object Call(object form, string method, params object[] args)
		{
			return form.GetType().GetMethod(method, All).Invoke(form, args);
		}

		public static void Click(object form, string handler)
		{
			Call(form, handler, null, EventArgs.Empty);
		}

		/// <summary>Runs the message loop until done() or the time is up.</summary>
		public static bool Pump(Func<bool> done, int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (!done() && DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		/// <summary>
		/// While the returned timer runs, each modal window that opens is handed to answer, which
		/// fills it in and closes it (message boxes get Yes).
		/// </summary>
		public static System.Windows.Forms.Timer Answer(Action<Form> answer)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate {
				foreach (Form f in Application.OpenForms)
				{
					if (!f.Modal || !f.Visible)
						continue;
					if (f.GetType().FullName.StartsWith("System.Windows.Forms.MessageBox"))
						f.DialogResult = DialogResult.Yes;
					else
						answer(f);
					break;
				}
			};
			timer.Start();
			return timer;
		}
	}
}
