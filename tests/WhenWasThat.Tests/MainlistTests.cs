/*
 * Checks how the main list starts on a fresh or an old-layout database and what it keeps across a
 * restart. OldItems seeds items in an older mstK layout with history in tblTr, and the tests read
 * the upgraded mstK columns back with App.Query once the form has closed. Other tests check that
 * window size, a column width, the list font and the menu flags survive App.Restart, and that a
 * stored password gates loading the rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WhenWasThat;
using Xunit;

public class MainlistTests
{
    [Fact]
    public void FirstStartUpgradesTheNewDatabase()
    {
        App.Run(() =>
        {
            App.NewDatabase();
            Mainlist main = App.Start();
            // The list must start below the menu strip, not underneath it.
            Assert.True(App.List(main).Top >= main.MainMenuStrip.Bottom);
            Assert.Equal(new[] { "すべて", "その他" }, App.Combo(main).Items.Cast<string>());
            Assert.Empty(App.Rows(main));
            main = App.Restart(main);
            Assert.Equal(new[] { "すべて", "その他" }, App.Combo(main).Items.Cast<string>());
            main.Close();
            // A fresh start raises no message box.
            Assert.Empty(App.Messages);
        });
    }

    // Two items of the oldest layout: b read before a, so jun follows kana.
    public static string OldItems()
    {
        // Item 1 has records 30 and 10 days old, the later one carrying the 20 that becomes its
        // avday; item 2 has one record 400 days old.
        return "INSERT INTO mstK VALUES(1,'A','b',2,'');INSERT INTO mstK VALUES(2,'B','a',3,'');" +
            "INSERT INTO tblTr VALUES(1,1,1,'" + App.Sql(30) + "',0,'m1');INSERT INTO tblTr VALUES(2,1,2,'" + App.Sql(10) + "',20,'m2');" +
            "INSERT INTO tblTr VALUES(3,2,1,'" + App.Sql(400) + "',0,'x');";
    }

    [Fact]
    public void StartOnTheOldLayoutUpgradesItsItems()
    {
        App.Run(() =>
        {
            App.NewDatabase(OldItems());
            Mainlist main = App.Start();
            // B comes first because its kana sorts first; its 400 days show as 1年と35日, 365 plus
            // 35, and A shows its 10-day record with memo m2.
            Assert.Equal(new[] { "|B|" + App.Shown(400) + "|1年と35日|0日|x", "|A|" + App.Shown(10) + "|10日|20日|m2" }, App.Rows(main));
            main.Close();
            // The upgrade fills lastdate from the newest record, sets ctgID 0 and jun in kana
            // order, and gives avday 20 to A and 0 to B's single record.
            Assert.Equal(new[] { "1|" + DateTime.Today.AddDays(-10) + "|0|1|-16777216|20|1", "2|" + DateTime.Today.AddDays(-400) + "|0|0|-16777216|0|1" },
                App.Query("SELECT ID, lastdate, ctgID, jun, fcolor, avday, lmt FROM mstK ORDER BY ID"));
            Assert.Empty(App.Messages);
        });
    }

    [Fact]
    public void ClosingKeepsSizeWidthsFontAndFlags()
    {
        App.Run(() =>
        {
            App.NewDatabase(OldItems());
            Mainlist main = App.Start();
            main.Size = new System.Drawing.Size(700, 500);
            App.List(main).Columns[5].Width = 123;
            App.List(main).Font = new System.Drawing.Font(App.List(main).Font.Name, 14f, System.Drawing.FontStyle.Bold);
            // Turns on the category column and month display so the restarted row shows both.
            App.Click(main, "カテゴリー列");
            App.Click(main, "月表示");
            main = App.Restart(main);
            Assert.Equal(new System.Drawing.Size(700, 500), main.Size);
            Assert.Equal(123, App.List(main).Columns[5].Width);
            Assert.Equal(14f, App.List(main).Font.Size);
            Assert.True(App.List(main).Font.Bold);
            // The category column now shows その他, and the 400 days read in years, months and days.
            Assert.Equal("その他|B|" + App.Shown(400) + "|1年と1ヵ月と10日|0日|x", App.Rows(main)[0]);
            main.Close();
        });
    }

    [Fact]
    public void APasswordIsAskedUntilRightOrCancelled()
    {
        App.Run(() =>
        {
            App.NewDatabase(OldItems() + "UPDATE tblPswd SET pswd='abc';");
            // Answers are used in order: the first prompt gets a wrong password, whose message the
            // Reply answers, and the second gets the right one.
            App.Answer<Pswd>(p => { App.Find<TextBox>(p, "textBoxPass").Text = "abd"; App.Press(p, "buttonOK"); });
            App.Reply();
            App.Answer<Pswd>(p => { App.Find<TextBox>(p, "textBoxPass").Text = "abc"; App.Press(p, "buttonOK"); });
            Mainlist main = App.Start();
            Assert.Equal(new[] { "パスワードが間違っています" }, App.Messages);
            Assert.Equal(2, App.Rows(main).Length);
            // Cancelling the prompt still opens the main form, but with the list disabled and
            // empty.
            App.Answer<Pswd>(p => App.Press(p, "buttonCancel"));
            main = App.Restart(main);
            Assert.False(App.List(main).Enabled);
            Assert.Empty(App.Rows(main));
            main.Close();
        });
    }
}
