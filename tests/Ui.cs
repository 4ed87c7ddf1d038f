using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelbeDor;
using MelbeDor.Elements;
using QuareLin;
using TelmeDor;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    /// <summary>
    /// Shared test helpers: answer the modal boxes a job opens, find/click controls by name, open and
    /// close the PC editor, call private handlers and place ladder elements.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Runs act while a timer answers each message box it opens (clicking the button with the
        /// given caption, or closing the box); returns the texts of the boxes.
        /// </summary>
        public static List<string> AnswerBoxes(Action act, string button = null)
        {
            List<string> seen = new List<string>();
            WhileTicking(act, timer =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if ((f is VELRETORMessageForm || f is MessageCheckBox || f.GetType().Name == "MessageBoxForm") && f.Visible)
                    {
                        seen.Add(AllText(f));
                        Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == button);
                        if (b != null) b.PerformClick(); else f.Close();
                    }
                }
            });
            return seen;
        }

        /// <summary>
        /// Runs act while a timer hands each newly shown modal form of type T to handle (which
        /// fills it and closes it).
        /// </summary>
        public static void AnswerForm<T>(Action act, Action<T> handle) where T : Form
        {
            WhileTicking(act, timer =>
            {
                foreach (T f in Application.OpenForms.OfType<T>().Where(f => f.Visible).ToList())
                {
                    timer.Stop();
                    handle(f);
                }
            });
        }

        /// <summary>
        /// Runs act while a timer answers each file dialog it opens (Mono's, as PCPlcForm sets
        /// Config.EnableWinOpen) with file and Open/Save. The dialog opens in file's folder: keep
        /// image files out of it (Mono's dialog makes their thumbnails on a thread that races the close).
        /// </summary>
        public static void AnswerFileDialog(Action act, string file)
        {
            Type config = typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig");
            System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            System.Reflection.MethodInfo set = config.GetMethod("SetValue", any, null, new[] { typeof(string), typeof(string), typeof(object) }, null);
            object lastFolder = config.GetMethod("GetValue", any, null, new[] { typeof(string), typeof(string) }, null).Invoke(null, new object[] { "FileDialog", "LastFolder" });
            set.Invoke(null, new object[] { "FileDialog", "LastFolder", System.IO.Path.GetDirectoryName(file) });
            try
            {
                WhileTicking(act, timer => AnswerFileDialogs(file));
            }
            finally
            {
                if (lastFolder != null)
                    set.Invoke(null, new object[] { "FileDialog", "LastFolder", lastFolder });
            }
        }

        static void AnswerFileDialogs(string file)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "DialogForm").ToList())
            {
                FileDialog d = (FileDialog)Field(f, "owner");
                // Mono's file view makes thumbnails of image files on a thread that holds a lock
                // while it invokes this thread, and closing the dialog takes the same lock:
                // click only while this thread holds it.
                object creator = Field(Field(d, "mwfFileView"), "thumbCreator");
                object gate = creator == null ? new object() : Field(creator, "lockobject");
                if (!System.Threading.Monitor.TryEnter(gate))
                    continue;
                try
                {
                    if (d is SaveFileDialog)
                        ((SaveFileDialog)d).OverwritePrompt = false;
                    ((ComboBox)Field(d, "fileNameComboBox")).Text = file;
                    ((Button)Field(d, "openSaveButton")).PerformClick();
                }
                finally
                {
                    System.Threading.Monitor.Exit(gate);
                }
            }
        }

        /// <summary>
        /// Runs act while tick runs every 100 ms (in act's modal loops); tick gets the timer, to stop it.
        /// </summary>
        public static void WhileTicking(Action act, Action<Timer> tick)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) => tick(timer);
            timer.Start();
            try
            {
                act();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>A private field of o or of one of its base classes.</summary>
        public static object Field(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) == null)
                t = t.BaseType;
            return t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(o);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string name)
        {
            Application.DoEvents();
            Control c = form.Controls.Find(name, true)[0];
            if (c is RadioButton)
                ((RadioButton)c).PerformClick();
            else if (c is Button)
                ((Button)c).PerformClick();
            else
                c.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(c, new object[] { EventArgs.Empty });
        }

        public static string AllText(Control c)
        {
            return c.Text + "\n" + string.Join("\n", c.Controls.Cast<Control>().Select(AllText));
        }

        /// <summary>The editor as Main builds it (PCPlcForm hosting its PCForm), shown.</summary>
        public static PCForm NewEditor()
        {
            // An editor closed by an earlier test released the ladder's shared brushes; the new
            // editor's first elements take them before its constructor makes them again.
            LadderElement.StaticInit();
            ScrollableControl.ScrClientArea.StaticInit();
            PCPlcForm main = new PCPlcForm(new[] { "/noreg" });
            main.Show();
            Application.DoEvents();
            return (PCForm)Field(main, "pcForm1");
        }

        /// <summary>Closes the editor's window; PCPlcForm sets Config.EnableWinOpen, put back as the tests found it.</summary>
        public static void CloseEditor(PCForm form)
        {
            Application.OpenForms.OfType<PCPlcForm>().Single(m => Field(m, "pcForm1") == form).Dispose();
            Config.EnableWinOpen = winOpen;
        }

        static readonly bool winOpen = Config.EnableWinOpen;

        /// <summary>Calls a method (a private handler) of the object or of one of its base classes.</summary>
        public static void Call(object o, string method, params object[] args)
        {
            Type[] types = args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray();
            Type t = o.GetType();
            while (t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null) == null)
                t = t.BaseType;
            t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null).Invoke(o, args);
        }

        /// <summary>A ladder element of the given type at (x, y), as a loaded .plc makes it (null keeps its name).</summary>
        public static LadderElement Place(LadderDiagramCtrl ladder, Type type, int x, int y, string name)
        {
            LadderElement e = ladder.CreateLadderElement(type);
            e.myIndex = new Point(x, y);
            e.AddToTheMatrix();
            if (name != null) e.ElemName = name;
            return e;
        }

        /// <summary>A string of a strongly typed resource class in inAssembly's assembly.</summary>
        public static string Resource(Type inAssembly, string resourceClass, string key)
        {
            return (string)inAssembly.Assembly.GetType(resourceClass)
                .GetProperty(key, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }
    }
}
