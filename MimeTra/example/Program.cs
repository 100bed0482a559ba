/*
 * Counts the files in a folder whose names are ASCII while a ProgressForm shows a fraction and a
 * shortened path for each, then prints the totals to the console.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MimeTra;

namespace MimeTraExample
{
    /// <summary>
    /// MimeTra の使用例: ProgressForm を表示したまま、フォルダ内のファイルを数えるメソッドを実行し、
    /// 進捗と（ComFuncs で省略した）処理中のパスを報告する。終わるとフォームは自分で閉じる。
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            // The first argument picks the folder; without one, the program's own base directory
            // is used.
            string folder = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory;
            string[] files = ComFuncs.GetExtFiles(folder, "*.dll", ".exe");
            int asciiNames = 0;

            using (ProgressForm form = new ProgressForm(ProgressForm.Fadein.Fast))
            {
                form.ShowWaitForm(null, "Checking files...", "Cancel", () =>
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (StringUtils.IsAscii(Path.GetFileName(files[i])))
                        {
                            asciiNames++;
                        }
                        // 長いパスはラベルに収まるよう中間のフォルダを省略する
                        string shown = ComFuncs.EllipsisPathString(files[i], s => s.Length <= 48);
                        // The fraction counts finished files, so with 4 files the third reports
                        // 3/4 = 0.75 and the last 1.0; with no files the loop never runs, so
                        // nothing divides by zero. A true result ends the loop early.
                        if (form.ChangeProgress((i + 1) / (double)files.Length, shown))
                        {
                            break;
                        }
                        Thread.Sleep(100);
                    }
                });
            }

            // asciiNames was updated inside the lambda, so it counts only the files checked before
            // any early stop.
            Console.WriteLine("{0}: {1} files, {2} with ASCII names", StringUtils.NonNullEmpty(folder, "."), files.Length, asciiNames);
        }
    }
}
