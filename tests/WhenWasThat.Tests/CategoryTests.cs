/*
 * Exercises category editing through the CtgList dialog and checks its effect on the main window's
 * category combo and list rows. Each test scripts the dialog with App.Answer before the menu click
 * that opens it, and queues App.Reply for every message box the script will raise, so the answers
 * are in place when the modal windows appear. Restarting the main form and asserting again shows
 * what was stored, not only what was on screen.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WhenWasThat;
using Xunit;

public class CategoryTests
{
    /// <summary>
    /// Categories A (id 1) and B (id 2); the main combo lists them after its two fixed entries, so
    /// combo index 2 is A.
    /// </summary>
    const string TwoCategories = "INSERT INTO tblCtg VALUES(1,'A',1);INSERT INTO tblCtg VALUES(2,'B',2);";

    /// <summary>
    /// Index 0 of the dialog's list is the entry the combo shows as その他, so index 1 is the first
    /// seeded category; the rename and move below only yield B, A2, C with that layout.
    /// </summary>
    static void Choose(CtgList c, int index)
    {
        App.Find<ListBox>(c, "listBoxCtg").SelectedIndex = index;
    }

    [Fact]
    public void AddedRenamedAndMovedCategoriesOrderTheComboAndTheList()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(TwoCategories + App.Item(1, "x", 1, 0) + App.Item(2, "y", 2, 0));
            Assert.Equal(new[] { "|x||||", "|y||||" }, App.Rows(main));
            App.Answer<CtgList>(c =>
            {
                App.Find<TextBox>(c, "textBoxName").Text = "C";
                App.Press(c, "buttonAdd");
                // Index 1 is A, renamed to A2; index 2 is then B, and moving it up gives その他, B,
                // A2, C, the combo order asserted below.
                Choose(c, 1);
                App.Find<TextBox>(c, "textBoxName").Text = "A2";
                App.Press(c, "buttonChg");
                Choose(c, 2);
                App.Press(c, "buttonUp");
                c.Close();
            });
            App.Click(main, "カテゴリー編集");
            // The second pass runs on a restarted form, so the new names and order must have been
            // persisted.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(new[] { "すべて", "その他", "B", "A2", "C" }, App.Combo(main).Items.Cast<string>());
                Assert.Equal(new[] { "|y||||", "|x||||" }, App.Rows(main));
                main = App.Restart(main);
            }
            main.Close();
        });
    }

    [Fact]
    public void ACategoryIsDeletedOnlyWhenNoItemBelongsToIt()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(TwoCategories + App.Item(1, "x", 1, 0));
            App.Answer<CtgList>(c =>
            {
                // The first delete has nothing selected and raises the not-selected message; A
                // still owns item x and is refused; only B, which has no items, is removed. The
                // two Reply calls answer these two messages.
                App.Press(c, "buttonDel");
                Choose(c, 1);
                App.Press(c, "buttonDel");
                Choose(c, 2);
                App.Press(c, "buttonDel");
                c.Close();
            });
            App.Reply();
            App.Reply();
            App.Click(main, "カテゴリー編集");
            Assert.Equal(new[] { "選択されていません。", "このカテゴリーに属する事柄があるため削除できません。" }, App.Messages);
            Assert.Equal(new[] { "すべて", "その他", "A" }, App.Combo(main).Items.Cast<string>());
            main.Close();
        });
    }

    [Fact]
    public void TheComboShowsOneCategoryOrAll()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(TwoCategories + App.Item(1, "x", 1, 0) + App.Item(2, "y", 0, 0));
            // Index 2 is category A, so only x, seeded with category 1, remains; index 0 shows
            // every item, with y, seeded with category 0, first.
            App.Combo(main).SelectedIndex = 2;
            Assert.Equal(new[] { "|x||||" }, App.Rows(main));
            App.Combo(main).SelectedIndex = 0;
            Assert.Equal(new[] { "|y||||", "|x||||" }, App.Rows(main));
            main.Close();
        });
    }

    [Fact]
    public void TheCategoryColumnNamesTheFirstItemOfEachCategory()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(TwoCategories + App.Item(1, "x", 1, 0) + App.Item(2, "z", 1, 1) + App.Item(3, "y", 0, 0));
            App.Click(main, "カテゴリー列");
            main = App.Restart(main);
            // With the column on, only the first row of each category carries its name: z shares A
            // with x, so its cell is blank.
            Assert.Equal(new[] { "その他|y||||", "A|x||||", "|z||||" }, App.Rows(main));
            Assert.Equal(50, App.List(main).Columns[0].Width);
            // Turning the column off hides it by giving it width 0, and the rows lose their
            // category text.
            App.Click(main, "カテゴリー列");
            Assert.Equal(0, App.List(main).Columns[0].Width);
            Assert.Equal("|y||||", App.Rows(main)[0]);
            main.Close();
        });
    }
}
