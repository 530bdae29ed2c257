/*
 * Works on one item's history in the Sublist form and on what that history does to the item's row
 * and stored columns. Add fills the date picker and memo and presses buttonAdd, so records can be
 * entered in any date order, and Rows reads the history list as date, interval and memo. After the
 * dialog closes the tests check the main row, and after the main form closes they read tblTr and
 * mstK with App.Query.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WhenWasThat;
using Xunit;

public class SublistTests
{
    static Mainlist StartWithOneItem()
    {
        return App.StartWith(App.Item(1, "散髪", 0, 0));
    }

    static void Add(Sublist sub, int daysAgo, string memo)
    {
        // daysAgo counts back from today; 0 adds a record dated today.
        App.Find<DateTimePicker>(sub, "dateTimePicker1").Value = DateTime.Today.AddDays(-daysAgo);
        App.Find<TextBox>(sub, "textBoxMemo").Text = memo;
        App.Press(sub, "buttonAdd");
    }

    static string[] Rows(Sublist sub)
    {
        return App.Find<ListView>(sub, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + "|" + i.SubItems[1].Text + "|" + i.SubItems[2].Text).ToArray();
    }

    [Fact]
    public void RecordsAddedInTheHistoryShowInTheList()
    {
        App.Run(() =>
        {
            Mainlist main = StartWithOneItem();
            App.Select(main, 0);
            App.Answer<Sublist>(s => { Add(s, 40, "m1"); Add(s, 10, "m2"); s.Close(); });
            App.Click(main, "履歴画面へ");
            // The row takes the newest record, 10 days ago, shows 30日, the 40 − 10 day gap to the
            // record before it, and that record's memo.
            string row = "|散髪|" + App.Shown(10) + "|10日|30日|m2";
            Assert.Equal(new[] { row }, App.Rows(main));
            main = App.Restart(main);
            Assert.Equal(new[] { row }, App.Rows(main));
            main.Close();
        });
    }

    [Fact]
    public void ChangesRenumberTheRecordsAndTheItem()
    {
        App.Run(() =>
        {
            Mainlist main = StartWithOneItem();
            App.Select(main, 0);
            App.Answer<Sublist>(s =>
            {
                // Records go in out of order; the list still shows newest first, each with its gap
                // to the next older one: 40 − 10 is 30, 100 − 40 is 60, and the oldest shows 0.
                Add(s, 10, "a");
                Add(s, 40, "b");
                Add(s, 100, "c");
                Assert.Equal(new[] { App.Shown(10) + "|30日|a", App.Shown(40) + "|60日|b", App.Shown(100) + "|0日|c" }, Rows(s));
                // Change and delete with nothing selected each raise the not-selected message,
                // answered by the two Replies queued on the main form.
                App.Press(s, "buttonChg");
                App.Press(s, "buttonDel");
                App.Find<ListView>(s, "listView1").Items[1].Selected = true;
                App.Reply(DialogResult.Yes);
                App.Press(s, "buttonDel");
                // Removing the 40-day record joins its neighbours: 100 − 10 gives 90.
                Assert.Equal(new[] { App.Shown(10) + "|90日|a", App.Shown(100) + "|0日|c" }, Rows(s));
                s.Close();
            });
            App.Reply();
            App.Reply();
            App.Click(main, "履歴画面へ");
            Assert.Equal(new[] { "選択されていません。", "選択されていません。", "選択した記録を削除します。よろしいですか？" }, App.Messages);
            main.Close();
            // kno is renumbered by date, oldest first, and avday is 90, not the 45 that averaging
            // in the oldest record's 0 would give.
            Assert.Equal(new[] { "1|0", "2|90" }, App.Query("SELECT kno, diff FROM tblTr ORDER BY kdate"));
            Assert.Equal(new[] { DateTime.Today.AddDays(-10) + "|90" }, App.Query("SELECT lastdate, avday FROM mstK"));
            // The closed form's database is opened again with a plain Start.
            main = App.Start();
            App.Select(main, 0);
            App.Answer<Sublist>(s =>
            {
                // Deleting the top row twice removes both records.
                for (int i = 0; i < 2; i++)
                {
                    App.Find<ListView>(s, "listView1").Items[0].Selected = true;
                    App.Reply(DialogResult.Yes);
                    App.Press(s, "buttonDel");
                }
                s.Close();
            });
            App.Click(main, "履歴画面へ");
            Assert.Equal(new[] { "|散髪||||" }, App.Rows(main));
            main.Close();
            // With no records left lastdate comes back empty and avday returns to 0.
            Assert.Equal(new[] { "|0" }, App.Query("SELECT lastdate, avday FROM mstK"));
        });
    }

    [Fact]
    public void EachAlarmModePaintsTheList()
    {
        App.Run(() =>
        {
            Mainlist main = StartWithOneItem();
            App.Select(main, 0);
            App.Answer<Sublist>(s => { Add(s, 40, "m1"); Add(s, 10, "m2"); s.Close(); });
            App.Click(main, "履歴画面へ");
            App.List(main).SelectedIndices.Clear();
            int painted = 0;
            // Counts DrawSubItem events, so each mode must paint the list cells itself.
            App.List(main).DrawSubItem += (sender, e) => painted++;
            foreach (string mode in new[] { "前回経過日数と比較", "平均経過日数と比較", "設定日数と比較" })
            {
                painted = 0;
                App.Click(main, mode);
                // Refresh and DoEvents let the repaint run before the count is checked.
                App.List(main).Refresh();
                Application.DoEvents();
                Assert.True(painted > 0, mode);
            }
            main.Close();
        });
    }
}
