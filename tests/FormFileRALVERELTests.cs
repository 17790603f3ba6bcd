/*
 * Drives the FileRALVEREL main form through reflection so that each test sees a fresh trial state.
 * The constructor wipes the registry key and the user settings. Start then builds and shows the
 * form, which runs its Load handler. Get reads private fields, Click calls private button
 * handlers, and Add calls the form's additem. Tests run one at a time because all of them share
 * the same registry key and settings store.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileRALVEREL.Tests
{
    // 各テストは新しい試用期間 (レジストリ・ユーザ設定なし) から始まる
    public class FormFileRALVERELTests : IDisposable
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER that the form reads for trial and licence data. The tests
        /// write ExpirationDate here and read LicenseKey from it.
        /// </summary>
        const string KeyName = @"SOFTWARE\RALVEREL\FileRALVEREL";

        /// <summary>
        /// Settings.Default is fetched by type name through reflection. Reset, Reload and the
        /// indexer then act on the same store the form uses.
        /// </summary>
        static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(FormFileRALVEREL).Assembly
            .GetType("FileRALVEREL.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// The input files go in an "in" folder under a unique temp folder. Dispose deletes that
        /// parent folder, so any output written beside the inputs is removed with them.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "FileRALVEREL-" + Guid.NewGuid().ToString("N"), "in");
        FormFileRALVEREL form;

        public FormFileRALVERELTests()
        {
            // The false argument means a missing key is not an error, so the first test in a clean
            // profile also starts from an empty trial.
            Registry.CurrentUser.DeleteSubKeyTree(KeyName, false);
            Settings.Reset();
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) form.Dispose();
            // The folder is deleted recursively from the GUID level, one level above dir.
            Directory.Delete(Path.GetDirectoryName(dir), true);
        }

        // Program と同じくフォームを作り、表示して Load を走らせる
        FormFileRALVEREL Start()
        {
            // Calling Start a second time replaces the form. The registry data written by the
            // first form is kept, which is what the serial-number test relies on.
            if (form != null) form.Dispose();
            form = new FormFileRALVEREL();
            form.Show();
            return form;
        }

        T Get<T>(string name)
        {
            // Only non-public instance fields are searched. A wrong name makes GetField return
            // null, and the test then fails with a NullReferenceException.
            return (T)typeof(FormFileRALVEREL).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        void Click(string button)
        {
            // The handler gets the matching button as sender, the same way a real click would pass
            // it.
            typeof(FormFileRALVEREL).GetMethod(button + "_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { Get<Button>(button), EventArgs.Empty });
        }

        // 両方の追加ボタンが通る additem
        string Add(string name, string content)
        {
            string fn = Path.Combine(dir, name);
            // A null content adds a row for a path that does not exist yet, such as the join
            // output.
            if (content != null) File.WriteAllText(fn, content);
            typeof(FormFileRALVEREL).GetMethod("additem", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { fn, DateTime.Now });
            return fn;
        }

        [Fact]
        public void StartShowsGridColumnsAndVersionInTitle()
        {
            Start();
            DataGridView grid = Get<DataGridView>("dataGridView1");
            Assert.Equal(new[] { "番号", "ファイル名", "最終更新日時", "結合対象" },
                new[] { grid.Columns[0].HeaderText, grid.Columns[1].HeaderText, grid.Columns[2].HeaderText, grid.Columns[3].HeaderText });
            Assert.Equal(4, grid.Columns.Count);
            Assert.Equal("FileRALVEREL Version : [1.0.0.0]", form.Text);
            Assert.Equal(0, Get<TabControl>("tabControl1").SelectedIndex);
        }

        [Fact]
        public void VersionInformationKeepsSerialNumber()
        {
            Start();
            Assert.Equal("CompanyName ： RALVEREL", Get<Label>("LabelCompanyName").Text);
            Assert.Equal("ProductName ： FileRALVEREL", Get<Label>("LabelProductName").Text);
            Assert.Equal("ProductVersion ： 1.0.0.0", Get<Label>("LabelProductVersion").Text);
            Assert.Equal("試用期間中です。", Get<Label>("LabelMsg3").Text);
            string serial = Get<Label>("LabelSerialNumber").Text;
            // The serial is exactly seven digits. Showing it again after a restart checks that it
            // is stored rather than generated on every Load.
            Assert.Matches(new Regex(@"^SerialNumber : \d{7}$"), serial);
            Start();
            Assert.Equal(serial, Get<Label>("LabelSerialNumber").Text);
        }

        [Fact]
        public void ExpiredTrialHoldsVersionTabAgainstWrongKeys()
        {
            // An expiry date 31 days in the past, written as yyyyMMdd, puts the trial in the
            // expired state.
            Registry.CurrentUser.CreateSubKey(KeyName).SetValue("ExpirationDate", DateTime.Now.AddDays(-31).ToString("yyyyMMdd"));
            Start();
            TabControl tab = Get<TabControl>("tabControl1");
            Assert.Equal(2, tab.SelectedIndex);
            Assert.StartsWith("試用期間切れです。", Get<Label>("LabelMsg").Text);
            tab.SelectedIndex = 0;
            // Selecting another tab is reverted, so the form stays on tab index 2.
            Assert.Equal(2, tab.SelectedIndex);
            foreach (string key in new[] { "123", "abcdefg" })
            {
                Get<TextBox>("TextBoxKey").Text = key;
                Click("buttonCONT");
                Assert.Equal(2, tab.SelectedIndex);
                Assert.StartsWith("試用期間切れです。", Get<Label>("LabelMsg").Text);
            }
            // If a wrong key had been accepted, a LicenseKey value would appear under the key.
            Assert.Null(Registry.CurrentUser.OpenSubKey(KeyName).GetValue("LicenseKey"));
        }

        [Fact]
        public void ExtensionSettingSavesAndReverts()
        {
            Start();
            TextBox ext = Get<TextBox>("textBoxEXT");
            Assert.Equal("*", ext.Text);
            ext.Text = "txt";
            Click("buttonSET");
            // Reload re-reads the saved store, so the assertion checks the persisted value and not
            // only the in-memory one.
            Settings.Reload();
            Assert.Equal("txt", Settings["Extension"]);
            ext.Text = "csv";
            Click("buttonRESET");
            // RESET brings back the last saved value, "txt", rather than the default "*".
            Assert.Equal("txt", ext.Text);
            Assert.False(Get<Button>("buttonSET").Enabled);
        }

        [Fact]
        public void AddNumbersRowsAndNamesOutputAfterFirstFile()
        {
            Start();
            string b = Add("b.txt", "B");
            string a = Add("a.txt", "A");
            DataTable table = Get<DataTable>("data_table");
            Assert.Equal(new object[] { "00001", b, true }, new[] { table.Rows[0]["no"], table.Rows[0]["name"], table.Rows[0]["check"] });
            Assert.Equal(new object[] { "00002", a, true }, new[] { table.Rows[1]["no"], table.Rows[1]["name"], table.Rows[1]["check"] });
            // The output name comes from the first row: "b.txt" becomes "b-Combination.txt" in the
            // same folder.
            Assert.Equal(Path.Combine(dir, "b-Combination.txt"), Get<TextBox>("textBoxOutFile").Text);
        }

        [Fact]
        public void JoinWritesTickedFilesInOrderButNotOutputItself()
        {
            Start();
            Add("b.txt", "B1\n");
            Add("a.txt", "A2\n");
            Add("c.txt", "C3\n");
            string output = Add("b-Combination.txt", null);
            // This unticks row index 2 (c.txt). The expected output "B1\nA2\n" shows that unticked
            // rows and the output file's own row are skipped, and that row order is kept.
            Get<DataGridView>("dataGridView1").Rows[2].Cells[3].Value = false;
            Click("buttonRUN");
            Assert.Equal("B1\nA2\n", File.ReadAllText(output));
            Assert.False(Get<ProgressBar>("progressBar1").Visible);

            // 出力先フォルダがないときはエラー表示で終わる
            Get<TextBox>("textBoxOutFile").Text = Path.Combine(dir, "none", "out.txt");
            string shown = null;
            // The error dialog blocks inside Click. This WinForms timer still ticks in the
            // dialog's message loop, records the title of the first form other than the main one,
            // and closes it so the test can carry on.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f != form) { shown = f.Text; f.Close(); timer.Stop(); break; }
                }
            };
            timer.Start();
            Click("buttonRUN");
            Assert.Equal("エラー", shown);
            Assert.False(Get<ProgressBar>("progressBar1").Visible);
        }

        [Fact]
        public void SortMovesOutputNameToNewFirstRow()
        {
            Start();
            Add("b.txt", "B");
            Add("a.txt", "A");
            DataGridView grid = Get<DataGridView>("dataGridView1");
            // After sorting by file name, a.txt becomes the first row and the output name follows
            // it.
            grid.Sort(grid.Columns[1], ListSortDirection.Ascending);
            Assert.Equal(Path.Combine(dir, "a-Combination.txt"), Get<TextBox>("textBoxOutFile").Text);
        }

        [Fact]
        public void ClearEmptiesListAndOutputName()
        {
            Start();
            Add("b.txt", "B");
            // RUN is enabled by hand here, so the test can check that CLEAR turns it off.
            Get<Button>("buttonRUN").Enabled = true;
            Click("buttonCLEAR");
            Assert.Equal(0, Get<DataGridView>("dataGridView1").Rows.Count);
            Assert.Equal("", Get<TextBox>("textBoxOutFile").Text);
            Assert.False(Get<Button>("buttonRUN").Enabled);
        }

        [Fact]
        public void EndClosesForm()
        {
            Start();
            Click("buttonEND");
            Assert.True(form.IsDisposed);
        }
    }
}
