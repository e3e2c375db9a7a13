/*
 * Closes modal message boxes during a test by polling from a 20 ms WinForms timer, whose ticks
 * still run while a modal loop pumps messages. Each tick finds visible open forms with a private
 * msgbox_text field, records the text in Shown and sets DialogResult, which ends that modal loop.
 * Answers queued with Answer are used in order, and OK after that.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Back.Tests
{
    // Answers the message boxes a form shows, from inside their modal loop, and keeps their text.
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        readonly Timer timer = new Timer { Interval = 20 };

        public Dialogs()
        {
            timer.Tick += delegate
            {
                // Copies the list first, because setting DialogResult closes a form and changes
                // Application.OpenForms during the loop.
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text == null || !form.Visible)
                        continue;
                    Shown.Add((string)text.GetValue(form));
                    form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                }
            };
            timer.Start();
        }

        public void Answer(DialogResult result)
        {
            answers.Enqueue(result);
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
