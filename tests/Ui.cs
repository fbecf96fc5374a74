using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZENLEREX.Win.Common;

// The forms share one message loop and the server stand-in's data: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENLEREX.Client.Ft.Tests
{
    /// <summary>
    /// Drives the forms as a user does: toolbar buttons, keys, and the modal windows they open.
    /// </summary>
    static class Ui
    {
        // The timers still waiting for a form; a test that fails before its form opens leaves one.
        private static List<Timer> waiting = new List<Timer>();

        /// <summary>
        /// The list for that user, as a child of an MDI parent so that its bills open as children too.
        /// </summary>
        public static Ft_ExContractList OpenList(string user)
        {
            StaticVariable.UserCode = user;
            Form main = new Form();
            main.IsMdiContainer = true;
            main.Show();
            Ft_ExContractList list = new Ft_ExContractList();
            list.MdiParent = main;
            list.Show();
            return list;
        }

        public static Ft_ExContractBill Bill(Ft_ExContractList list)
        {
            return list.MdiParent.MdiChildren.OfType<Ft_ExContractBill>().SingleOrDefault();
        }

        /// <summary>
        /// Runs act on the next form that opens, from inside its modal loop, and closes the form if act
        /// left it open.
        /// </summary>
        public static void OnNextForm(Action<Form> act)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Timer timer = new Timer();
            timer.Interval = 50;
            waiting.Add(timer);
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !before.Contains(f));
                if (form == null)
                    return;
                timer.Dispose();
                waiting.Remove(timer);
                try
                {
                    act(form);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
                if (!form.IsDisposed && form.Visible)
                    form.Close();
            };
            timer.Start();
        }

        /// <summary>
        /// 查询 on the list, with value in the dialog's input (none for every contract), and 确定.
        /// </summary>
        public static void Query(Ft_ExContractList list, string input, string value)
        {
            OnNextForm(qc =>
            {
                if (input != null)
                    Find<TextBox>(qc, input).Text = value;
                Find<Button>(qc, "OkButton").PerformClick();
            });
            Click(list, "QueryButton");
        }

        public static void Click(Form list, string tag)
        {
            ToolBar toolBar = Find<ToolBar>(list, "toolBarBase");
            Raise(toolBar, "OnButtonClick", new ToolBarButtonClickEventArgs(toolBar.Buttons.Cast<ToolBarButton>().First(b => tag.Equals(b.Tag))));
        }

        public static void Press(Control control, Keys key)
        {
            Raise(control, "OnKeyDown", new KeyEventArgs(key));
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)CommonFunction.FindControl(parent, name);
        }

        /// <summary>
        /// The text of a message window; Mono's MessageBox keeps it in this field.
        /// </summary>
        public static string MessageText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        public static void CloseAll()
        {
            foreach (Timer timer in waiting)
                timer.Dispose();
            waiting.Clear();
            foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                form.Close();
        }
    }
}
