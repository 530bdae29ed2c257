/*
 * Drives the settings and help menu commands through their dialogs and checks the resulting list,
 * dialog state and message texts. Each test scripts the modal forms or common dialogs with
 * App.Answer or App.Dialog before the click that opens them and queues App.Reply for each expected
 * message box. The texts of those boxes are compared at the end through App.Messages.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WhenWasThat;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Sets the text property directly, so TextChanged fires but no key events do.
    /// </summary>
    static void Type(Form form, string name, string text)
    {
        App.Find<TextBox>(form, name).Text = text;
    }

    [Fact]
    public void APasswordIsSetChangedAndAskedAtTheNextStart()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(App.Item(1, "x", 0, 0));
            App.Answer<PswdSet>(p =>
            {
                // The first OK has mismatched boxes and raises the mismatch message answered by
                // the Reply; the corrected second OK sets abc.
                Type(p, "textBox1", "abc");
                Type(p, "textBox2", "abd");
                App.Press(p, "buttonOK");
                Type(p, "textBox2", "abc");
                App.Press(p, "buttonOK");
            });
            App.Reply();
            App.Click(main, "パスワード設定");
            // The restart now prompts for the password, answered with abc.
            App.Answer<Pswd>(p => { Type(p, "textBoxPass", "abc"); App.Press(p, "buttonOK"); });
            main = App.Restart(main);
            Assert.Equal(new[] { "|x||||" }, App.Rows(main));
            App.Answer<Pswd>(p => { Type(p, "textBoxPass", "abc"); App.Press(p, "buttonOK"); });
            // The second PswdSet is confirmed without typing; a Pswd answer with abc is registered
            // for the restart after it, and only one mismatch message is recorded overall.
            App.Answer<PswdSet>(p => App.Press(p, "buttonOK"));
            App.Click(main, "パスワード設定");
            main = App.Restart(main);
            Assert.Equal(new[] { "|x||||" }, App.Rows(main));
            Assert.Equal(new[] { "確認用のパスワードが一致しません。" }, App.Messages);
            main.Close();
        });
    }

    [Fact]
    public void ASearchShowsMatchingNamesAndAnEmptyOneShowsAll()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(App.Item(1, "洗車", 0, 0) + App.Item(2, "散髪", 0, 1));
            // Only names containing the search text stay in the list.
            App.Answer<Schkey>(s => { Type(s, "textBox1", "散"); App.Press(s, "buttonOK"); });
            App.Click(main, "検索");
            Assert.Equal(new[] { "|散髪||||" }, App.Rows(main));
            App.Answer<Schkey>(s =>
            {
                // The search box reopens holding the previous text, and clearing it brings back
                // both rows.
                Assert.Equal("散", App.Find<TextBox>(s, "textBox1").Text);
                Type(s, "textBox1", "");
                App.Press(s, "buttonOK");
            });
            App.Click(main, "検索");
            Assert.Equal(2, App.Rows(main).Length);
            main.Close();
        });
    }

    [Fact]
    public void TheLicenceDialogRefusesAWrongNumberThenLocks()
    {
        App.Run(() =>
        {
            App.NewDatabase();
            Mainlist main = App.Start();
            App.Answer<Lice>(l =>
            {
                // A wrong number raises the message answered by the Reply and locks the dialog.
                Type(l, "textBox1", "user");
                Type(l, "textBox2", "12345");
                Type(l, "textBox3", "67890");
                App.Press(l, "button1");
            });
            App.Reply();
            App.Click(main, "ライセンス登録");
            App.Answer<Lice>(l =>
            {
                // Reopened in the same session, the dialog shows a notice to close the app and
                // disables its input and register button; button2 closes it.
                Assert.Equal("一度アプリを閉じてください。", App.Find<Label>(l, "label1").Text);
                Assert.False(App.Find<TextBox>(l, "textBox1").Enabled);
                Assert.False(App.Find<Button>(l, "button1").Enabled);
                App.Press(l, "button2");
            });
            App.Click(main, "ライセンス登録");
            Assert.Equal(new[] { "ライセンス番号が正しくありません。" }, App.Messages);
            main.Close();
        });
    }

    [Fact]
    public void HelpAndVersionOpen()
    {
        App.Run(() =>
        {
            App.NewDatabase();
            Mainlist main = App.Start();
            // The help command raises a message when its file can't be opened, answered here.
            App.Reply();
            App.Click(main, "使い方");
            App.Answer<WhenWasThat.Version>(v =>
            {
                Assert.Equal("あれはいつだっけ？", App.Find<Label>(v, "label1").Text);
                App.Press(v, "buttonOK");
            });
            App.Click(main, "バージョン情報");
            Assert.Equal(new[] { "ヘルプファイルがなく、開けません" }, App.Messages);
            main.Close();
        });
    }

    [Fact]
    public void MonthDisplayAndTheAlarmModeShowAsChecks()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(App.Item(1, "x", 0, 0) + "INSERT INTO tblTr VALUES(1,1,1,'" + App.Sql(400) + "',0,'');");
            // 400 days read as 1年と35日 by default and as years, months and days once month display
            // is on.
            Assert.Equal("|x|" + App.Shown(400) + "|1年と35日|0日|", App.Rows(main)[0]);
            App.Click(main, "月表示");
            Assert.Equal("|x|" + App.Shown(400) + "|1年と1ヵ月と10日|0日|", App.Rows(main)[0]);
            App.Click(main, "平均経過日数と比較");
            // The check marks are compared only after the settings menu's OnMouseEnter has run; it
            // is protected, so reflection invokes it.
            typeof(ToolStripItem).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(App.Menu(main, "設定"), new object[] { EventArgs.Empty });
            Assert.True(App.Menu(main, "平均経過日数と比較").Checked);
            // Choosing an alarm mode leaves the なし item unchecked.
            Assert.False(App.Menu(main, "なし").Checked);
            Assert.True(App.Menu(main, "月表示").Checked);
            main.Close();
        });
    }

    [Fact]
    public void TheFontChosenInTheDialogIsTheList()
    {
        App.Run(() =>
        {
            App.NewDatabase();
            Mainlist main = App.Start();
            // The font dialog answer is applied straight to the list font.
            App.Dialog<FontDialog>(d => d.Font = new Font(d.Font.FontFamily, 16f, FontStyle.Bold));
            App.Click(main, "フォント設定");
            Assert.Equal(16f, App.List(main).Font.Size);
            Assert.True(App.List(main).Font.Bold);
            main.Close();
        });
    }
}
