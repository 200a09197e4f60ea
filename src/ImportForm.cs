/*
 * Shows progress while a CsvParser imports a CSV member list. The parser is created only by the
 * two-argument constructor, and every handler relies on it. Parsing starts when the form is shown.
 * Each RowCompleted event refreshes the total, skipped and error counts, and FileCompleted shows a
 * summary, opens the result log in Notepad and closes the form. Parser events may arrive on
 * another thread, so each UI update checks InvokeRequired and, when needed, calls itself again
 * through Invoke on the form's thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    public partial class ImportForm : Form
    {
        CsvParser parser;
        string filePath;

        public ImportForm()
        {
            InitializeComponent();
        }

        DialogResult ShowMessage(string caption, string text, MessageBoxIcon icon)
        {
            // Appends a copy hint to every message box from this form; passing this as owner keeps
            // the box modal to the dialog.
            text += "\r\n\r\n[Press CTRL+C to copy this message]";
            return MessageBox.Show(this, text, caption, MessageBoxButtons.OK, icon);
        }

        public ImportForm(ManageDomainService manageDomain, string filePath)
            : this()
        {
            parser = new CsvParser(manageDomain);
            parser.RowCompleted += new EventHandler<RowCompletedEventArgs>(parser_RowCompleted);
            parser.FileCompleted += new EventHandler<FileCompletedEventArgs>(parser_FileCompleted);
            this.filePath = filePath;
        }

        void parser_FileCompleted(object sender, FileCompletedEventArgs e)
        {
            ShowResultsAndClose(sender, e);
        }

        void ShowResultsAndClose(object sender, FileCompletedEventArgs e)
        {
            // When the event is raised off the UI thread, the same method runs through Invoke with
            // the same arguments. The raising thread waits until the summary has been shown and
            // the form closed.
            if (this.InvokeRequired)
            {
                EventHandler<FileCompletedEventArgs> handler = new EventHandler<FileCompletedEventArgs>(ShowResultsAndClose);
                this.Invoke(handler, new object[] { sender, e });
            }
            else
            {
                string caption = "Finished Member Import";
                // Placeholder order: {0} processed, {1} skipped, {2} errors, {3} log path, matching
                // the string.Format arguments.
                string text = "Finished importing members from CSV file. " +
                    "A complete log file is available at: {3}\r\n\r\n" +
                    "Total Rows Processed:\t{0}\r\n" +
                    "Total Members Skipped:\t{1}\r\n" +
                    "Total Errors:\t\t{2}";
                text = string.Format(text, e.Total.ToString(), e.Skipped.ToString(), e.Errors.ToString(), e.LogPath);
                ShowMessage(caption, text, MessageBoxIcon.Information);
                // This runs only after the summary box is dismissed, because MessageBox.Show
                // blocks until then.
                OpenLogFile();
                Close();
            }
        }

        private delegate void UpdateLabelFontHandler(Label label, Color color, FontStyle fontStyle);
        private delegate void UpdateLabelHandler(Label label, string text);

        void parser_RowCompleted(object sender, RowCompletedEventArgs e)
        {
            UpdateLabelText(this.total, e.Total.ToString());
            UpdateLabelText(this.skipped, e.Skipped.ToString());
            UpdateLabelText(this.errors, e.Errors.ToString());
            // Once any error is counted, the label turns red and bold; nothing in this form sets
            // it back.
            if (e.Errors > 0)
            {
                UpdateLabelFont(this.errors, Color.Red, FontStyle.Bold);
            }
        }

        void UpdateLabelText(Label label, string text)
        {
            if (label.InvokeRequired)
            {
                UpdateLabelHandler handler = new UpdateLabelHandler(UpdateLabelText);
                label.Invoke(handler, new object[] { label, text });
            }
            else
            {
                label.Text = text;
            }
        }

        void UpdateLabelFont(Label label, Color color, FontStyle fontStyle)
        {
            if (label.InvokeRequired)
            {
                UpdateLabelFontHandler handler = new UpdateLabelFontHandler(UpdateLabelFont);
                label.Invoke(handler, new object[] { label, color, fontStyle });
            }
            else
            {
                // The font is replaced only when the colour or style differs, so no new Font is
                // created for every row after the first error.
                if (label.ForeColor != color || label.Font.Style != fontStyle)
                {
                    label.ForeColor = color;
                    label.Font = new Font(label.Font, fontStyle);
                }
            }
        }

        private void ImportForm_Shown(object sender, EventArgs e)
        {
            // start parsing
            parser.ParseFile(this.filePath);
        }

        private void OpenLogFile()
        {
            // The path comes from the parser rather than from the completion event's LogPath. A
            // missing file gets an error box instead of starting Notepad.
            if (!File.Exists(parser.ResultLogPath))
            {
                ShowMessage(
                    "Results Log Not Found",
                    string.Format("The results log file, specified at {0}\r\ncannot be found.", parser.ResultLogPath),
                    MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // A failure to start the process is reported in a message box instead of
                    // escaping the handler.
                    Process.Start("notepad", parser.ResultLogPath);
                }
                catch (Exception ex)
                {
                    ShowMessage(
                        "Error Opening Results Log",
                        string.Format("Unable to open results log file; {0}", ex.Message),
                        MessageBoxIcon.Error);
                }
            }
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            parser.Cancel();
        }

        private void viewLog_Click(object sender, EventArgs e)
        {
            OpenLogFile();
        }
    }
}
