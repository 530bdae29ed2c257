/*
 * Covers creating, editing, moving and deleting items in the main list through KmstEdit, CtgChg
 * and drag-and-drop. Each test seeds SQL, scripts the modal dialogs ahead of the menu click that
 * opens them, then checks the rendered rows, the combo selection and, after the form is closed,
 * the stored columns through App.Query. When an item moves to another category the combo follows
 * it, and the moved items land after those already in that category.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WhenWasThat;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// A single category with id 1; in the KmstEdit and CtgChg combos it sits at index 1, in the
    /// main combo at index 2.
    /// </summary>
    const string Work = "INSERT INTO tblCtg VALUES(1,'仕事',1);";

    [Fact]
    public void ANewItemShowsUnderItsCategoryInItsColour()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(Work);
            App.Click(main, "カテゴリー列");
            App.Answer<KmstEdit>(k =>
            {
                App.Find<TextBox>(k, "textBoxName").Text = "洗車";
                App.Find<TextBox>(k, "textBoxKana").Text = "せんしゃ";
                App.Find<ComboBox>(k, "comboBoxCtg").SelectedIndex = 1;
                // The colour dialog answer has to be registered before buttonColor opens it.
                App.Dialog<ColorDialog>(d => d.Color = Color.Red);
                App.Press(k, "buttonColor");
                App.Press(k, "buttonOK");
            });
            App.Click(main, "事柄マスタ新規作成");
            Assert.Equal(new[] { "仕事|洗車||||" }, App.Rows(main));
            main = App.Restart(main);
            Assert.Equal(new[] { "仕事|洗車||||" }, App.Rows(main));
            main.Close();
            // jun 0 puts the new item first in its category and fcolor holds Color.Red's ARGB
            // value; the query runs after the form is closed.
            Assert.Equal(new[] { "洗車|せんしゃ|1|0|" + Color.Red.ToArgb() + "|1" }, App.Query("SELECT name, kana, ctgID, jun, fcolor, lmt FROM mstK"));
        });
    }

    [Fact]
    public void WithEveryCategoryDeletedANewItemIsRefused()
    {
        App.Run(() =>
        {
            App.NewDatabase();
            Mainlist main = App.Start();
            App.Answer<CtgList>(c =>
            {
                // On a new database index 0 is the only entry, so deleting it leaves no category
                // for a new item.
                App.Find<ListBox>(c, "listBoxCtg").SelectedIndex = 0;
                App.Press(c, "buttonDel");
                c.Close();
            });
            App.Click(main, "カテゴリー編集");
            App.Answer<KmstEdit>(k =>
            {
                App.Find<TextBox>(k, "textBoxName").Text = "洗車";
                // OK with no category chosen raises the not-selected message answered by the Reply
                // below and leaves the dialog open; Cancel then closes it without adding a row.
                App.Press(k, "buttonOK");
                App.Press(k, "buttonCancel");
            });
            App.Reply();
            App.Click(main, "事柄マスタ新規作成");
            Assert.Equal(new[] { "選択されていません。" }, App.Messages);
            Assert.Empty(App.Rows(main));
            main.Close();
        });
    }

    [Fact]
    public void EditingMovesTheItemAndTheComboFollows()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(Work + App.Item(1, "A", 0, 0) + App.Item(2, "B", 1, 0));
            // Combo index 1 shows only category-0 items, so row 0 is A.
            App.Combo(main).SelectedIndex = 1;
            App.Select(main, 0);
            App.Answer<KmstEdit>(k =>
            {
                Assert.Equal("A", App.Find<TextBox>(k, "textBoxName").Text);
                App.Find<TextBox>(k, "textBoxName").Text = "A2";
                App.Find<ComboBox>(k, "comboBoxCtg").SelectedIndex = 1;
                App.Press(k, "buttonOK");
            });
            App.Click(main, "マスタ編集");
            // The combo has switched to index 2, the category A2 was moved to, and A2 is listed
            // after B, which was already there.
            Assert.Equal(2, App.Combo(main).SelectedIndex);
            Assert.Equal(new[] { "|B||||", "|A2||||" }, App.Rows(main));
            main.Close();
        });
    }

    [Fact]
    public void DeletingAnItemAfterTwoYesRemovesItAndItsRecords()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(App.Item(1, "A", 0, 0) + App.Item(2, "B", 0, 1) + "INSERT INTO tblTr VALUES(1,1,1,'" + App.Sql(3) + "',0,'');");
            // Answers the not-selected message raised by the first click, which comes before any
            // row is selected.
            App.Reply();
            App.Click(main, "マスタ編集");
            App.Select(main, 0);
            // Two Yes replies answer the two confirmations, the first for the item and the second
            // for its records.
            App.Reply(DialogResult.Yes);
            App.Reply(DialogResult.Yes);
            App.Click(main, "マスタ削除");
            Assert.Equal(new[] { "選択されていません。", "マスタ「A」を削除します。よろしいですか？", "属するデータも全て削除されます。よろしいですか？" }, App.Messages);
            main = App.Restart(main);
            Assert.Equal(new[] { "|B||||" }, App.Rows(main));
            main.Close();
            // The tblTr row seeded for item 1 is gone as well.
            Assert.Equal(new[] { "0" }, App.Query("SELECT COUNT(*) FROM tblTr"));
        });
    }

    [Fact]
    public void BulkChangeMovesTheSelectedItemsToTheEndOfACategory()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(Work + App.Item(1, "A", 0, 0) + App.Item(2, "B", 0, 1) + App.Item(3, "C", 0, 2) + App.Item(4, "D", 1, 0));
            // Selects rows 0 and 2, A and C, leaving B behind.
            App.Select(main, 0, 2);
            App.Answer<CtgChg>(c => { App.Find<ComboBox>(c, "comboBoxCtg").SelectedIndex = 1; App.Press(c, "buttonOK"); });
            App.Click(main, "一括カテゴリー変更");
            Assert.Equal(2, App.Combo(main).SelectedIndex);
            // A and C are appended after D and keep their relative order.
            Assert.Equal(new[] { "|D||||", "|A||||", "|C||||" }, App.Rows(main));
            main.Close();
        });
    }

    [Fact]
    public void ADropReordersTheItemsOfTheChosenCategory()
    {
        App.Run(() =>
        {
            Mainlist main = App.StartWith(App.Item(1, "A", 0, 0) + App.Item(2, "B", 0, 1) + App.Item(3, "C", 0, 2));
            App.Combo(main).SelectedIndex = 1;
            // Moves row 0 to position 2 within the category shown by combo index 1, giving B, C,
            // A.
            App.Drop(main, 0, 2);
            Assert.Equal(new[] { "|B||||", "|C||||", "|A||||" }, App.Rows(main));
            main = App.Restart(main);
            Assert.Equal(new[] { "|B||||", "|C||||", "|A||||" }, App.Rows(main));
            // After the restart the reverse drop is refused with the message answered here, which
            // asks for a category to be chosen before reordering.
            App.Reply();
            App.Drop(main, 2, 0);
            Assert.Equal(new[] { "順番の変更はカテゴリーを選択して行ってください" }, App.Messages);
            main.Close();
        });
    }
}
