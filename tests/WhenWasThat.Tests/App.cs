using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using WhenWasThat;

// Drives Mainlist as Program starts it, on one UI thread (Mono keeps the named mutex with the thread
// that took it); modal dialogs and message boxes are answered, in order, by the queued answers.
static class App
{
    /// <summary>
    /// Every test body runs here, in order, on the one UI thread.
    /// </summary>
    static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
    static readonly HashSet<Form> answered = new HashSet<Form>();
    public static readonly List<string> Messages = new List<string>();
    static Exception answerError;

    static App()
    {
        // Created once per test process. It is a background thread so the process can exit while
        // it waits for work.
        Thread thread = new Thread(() =>
        {
            // Exceptions thrown in UI handlers reach the catch in Run instead of a
            // thread-exception dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            // The timer belongs to this thread, so it keeps ticking inside a modal dialog's own
            // message loop. That is how dialogs get answered.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
            timer.Tick += Tick;
            timer.Start();
            foreach (Action action in work.GetConsumingEnumerable())
            {
                action();
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
    }

    public static void Run(Action body)
    {
        Exception error = null;
        ManualResetEvent done = new ManualResetEvent(false);
        work.Add(() =>
        {
            // Answers, messages and errors left over from an earlier test are dropped.
            answers.Clear();
            Messages.Clear();
            answerError = null;
            try { body(); }
            catch (Exception e) { error = e; }
            // A failed answer cancels its dialog, which usually makes the body fail later. The
            // answer's error is the cause, so it wins.
            error = answerError ?? error;
            // Copied first, because closing a form changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Close();
                form.Dispose();
            }
            done.Set();
        });
        // After 60 seconds the test fails, with the messages seen so far as the reason.
        if (!done.WaitOne(60000))
        {
            throw new TimeoutException(string.Join("; ", Messages));
        }
        if (error != null)
        {
            // Rethrown with its original stack trace.
            ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    static void Tick(object sender, EventArgs e)
    {
        // The newest visible modal form not yet answered. answered makes sure each form gets one
        // answer, even though it stays open across ticks.
        Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
        if (top == null)
        {
            return;
        }
        answered.Add(top);
        // With no answer queued, the dialog is cancelled and noted in Messages, so a test with too
        // few answers fails instead of hanging.
        if (answers.Count == 0)
        {
            Messages.Add("unanswered: " + Text(top));
            top.DialogResult = DialogResult.Cancel;
            return;
        }
        // Run outside the tick, so that a message box the answer opens is answered in turn.
        Action<Form> answer = answers.Dequeue();
        top.BeginInvoke((Action)(() =>
        {
            // Only the first failing answer is kept. Its dialog is cancelled so the modal call
            // returns.
            try { answer(top); }
            catch (Exception error) { answerError = answerError ?? error; top.DialogResult = DialogResult.Cancel; }
        }));
    }

    // The text of a message box (Mono's MessageBoxForm keeps it in msgbox_text), else the form's title.
    public static string Text(Form form)
    {
        FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        return field == null ? form.Text : (string)field.GetValue(form);
    }

    public static void Answer<T>(Action<T> action) where T : Form
    {
        // A form of another type throws InvalidCastException, which is reported as an answer
        // error.
        answers.Enqueue(f => action((T)f));
    }

    // A message box: its text is kept in Messages, and it is answered with result.
    public static void Reply(DialogResult result = DialogResult.OK)
    {
        answers.Enqueue(f => { Messages.Add(Text(f)); f.DialogResult = result; });
    }

    // A colour or font dialog (Mono's form keeps its dialog in owner): set it, then OK.
    public static void Dialog<T>(Action<T> set) where T : CommonDialog
    {
        answers.Enqueue(f => { set((T)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)); f.DialogResult = DialogResult.OK; });
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        // Searches nested controls too. It throws IndexOutOfRangeException when no control has
        // that name.
        return (T)parent.Controls.Find(name, true)[0];
    }

    public static void Press(Control parent, string name)
    {
        Find<Button>(parent, name).PerformClick();
    }

    // A database made by wwt.sql and then sql, as the program's folder would hold it.
    public static void NewDatabase(string sql = "")
    {
        // A new folder for each call, so tests never share a database. Query finds it again
        // through DataDirectory.
        string dir = Path.Combine(Path.GetTempPath(), "wwt" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        AppDomain.CurrentDomain.SetData("DataDirectory", dir);
        string schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(typeof(App).Assembly.CodeBase).LocalPath), "wwt.sql"));
        using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(dir, "wwt.mdb")))
        {
            conn.Open();
            // The schema and sql run as one batch.
            new SqliteCommand(schema + sql, conn).ExecuteNonQuery();
        }
    }

    // The rows that sql selects from the database, each row's columns joined with |.
    public static string[] Query(string sql)
    {
        string dir = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
        using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(dir, "wwt.mdb")))
        {
            conn.Open();
            SqliteDataReader reader = new SqliteCommand(sql, conn).ExecuteReader();
            List<string> rows = new List<string>();
            while (reader.Read())
            {
                // NULL columns come out as empty strings.
                rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i)))));
            }
            return rows.ToArray();
        }
    }

    // A date n days before today, as the database and the list write it.
    public static string Sql(int n)
    {
        // Always at midnight. For example, n = 3 gives three days before today at 00:00:00.
        return DateTime.Today.AddDays(-n).ToString("yyyy-MM-dd HH:mm:ss");
    }

    public static string Shown(int n)
    {
        // Two-digit year and the weekday name of the current culture.
        return string.Format("{0:yy/MM/dd(ddd)}", DateTime.Today.AddDays(-n));
    }

    public static Mainlist Start()
    {
        Mainlist main = new Mainlist();
        main.Show();
        // Lets the messages queued by showing the form run before the test looks at it.
        Application.DoEvents();
        return main;
    }

    // A started Mainlist on an upgraded database to which sql was then added.
    public static Mainlist StartWith(string sql)
    {
        // The first start upgrades the new database. sql is added only afterwards, so it uses the
        // upgraded columns. Query also runs statements that return no rows.
        NewDatabase();
        Start().Close();
        Query(sql);
        return Start();
    }

    public static string Item(int id, string name, int ctgID, int jun)
    {
        return string.Format("INSERT INTO mstK(ID,name,kana,ctgID,jun,fcolor,avday,lmt) VALUES({0},'{1}','{1}',{2},{3},-16777216,0,1);", id, name, ctgID, jun);
    }

    // A drag of item from dropped on item to, as the list receives it.
    public static void Drop(Form main, int from, int to)
    {
        ListView list = List(main);
        System.Drawing.Rectangle target = list.Items[to].Bounds;
        // 5 pixels into the target row at its middle height, converted to screen coordinates as a
        // real drop would carry.
        System.Drawing.Point point = list.PointToScreen(new System.Drawing.Point(target.X + 5, target.Y + target.Height / 2));
        DragEventArgs e = new DragEventArgs(new DataObject(list.Items[from]), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move);
        // OnDragDrop is protected, so it is invoked by reflection.
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
    }

    public static Mainlist Restart(Mainlist main)
    {
        main.Close();
        return Start();
    }

    public static ListView List(Form main)
    {
        return Find<ListView>(main, "listView1");
    }

    // The list as it shows: each row's columns joined with |.
    public static string[] Rows(Form main)
    {
        return List(main).Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
    }

    public static void Select(Form main, params int[] indices)
    {
        ListView list = List(main);
        // Cleared first, so only the given indices stay selected.
        list.SelectedIndices.Clear();
        foreach (int i in indices)
        {
            list.Items[i].Selected = true;
        }
    }

    public static ToolStripMenuItem Menu(Form main, string text)
    {
        // The main menu is searched first, then the list's context menu. The first exact text
        // match, depth first, wins.
        return Menu(main.MainMenuStrip.Items, text) ?? Menu(List(main).ContextMenuStrip.Items, text);
    }

    static ToolStripMenuItem Menu(ToolStripItemCollection items, string text)
    {
        foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>().ToList())
        {
            ToolStripMenuItem found = item.Text == text ? item : Menu(item.DropDownItems, text);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void Click(Form main, string menuText)
    {
        Menu(main, menuText).PerformClick();
        // Lets work queued by the click run before the test goes on.
        Application.DoEvents();
    }

    public static ToolStripComboBox Combo(Form main)
    {
        return (ToolStripComboBox)Find<ToolStrip>(main, "toolStrip1").Items[0];
    }
}
