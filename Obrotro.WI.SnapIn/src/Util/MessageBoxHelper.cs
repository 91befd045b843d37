/*
 * Shows the snap-in's standard message boxes through CtxMessageBox, all with a shared caption from
 * resources. Yes/no, error, warning and info boxes each set their own buttons and icon. The yes/no
 * and error overloads forward to a most specific form that takes an explicit dialog host, and the
 * shorter overloads supply the internal SimpleDialogHost and default values. Before display,
 * literal backslash-n sequences in a message become line breaks, and the message is then filled in
 * with string.Format when arguments are given; InfoBox does neither.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Obrotro.WI.SnapIn.Resources;
using Obrotro.WI.SnapIn.Forms;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.Util
{
    public class MessageBoxHelper
    {
        /// <summary>
        /// Read once when the type is initialized and reused as the caption of every box.
        /// </summary>
        private static readonly string c_caption = Strings.MessageBox_GenericCaption;

        private static readonly SimpleDialogHost c_dialogHost = new SimpleDialogHost();

        #region Nested Class

        /// <summary>
        /// Fallback host that shows forms with no owner window; its ShowDialog ignores the
        /// defaultResult argument and returns the form's own result.
        /// </summary>
        private class SimpleDialogHost : IShowDialogHost
        {
            public void Show(Form form)
            {
                form.Show();
            }

            public DialogResult ShowDialog(Form form, DialogResult defaultResult)
            {
                return form.ShowDialog();
            }


            public DialogResult ShowDialog(CommonDialog commonDialog)
            {
                return commonDialog.ShowDialog();
            }
        }

        #endregion

        #region Public Members

        public static CtxButtons YesNoBox(string message)
        {
            // Passing null as the params array leaves args null, so the message skips
            // string.Format and any braces in it are shown as written.
            return MessageBoxHelper.YesNoBox(message, null);
        }

        public static CtxButtons YesNoBox(string message, params object[] args)
        {
            return MessageBoxHelper.YesNoBox(message, CtxButtons.Yes, args);
        }

        public static CtxButtons YesNoBox(string message, CtxButtons defaultButton, params object[] args)
        {
            return MessageBoxHelper.YesNoBox(message, defaultButton, MessageBoxIcon.Exclamation, args);
        }

        public static CtxButtons YesNoBox(string message, CtxButtons defaultButton, MessageBoxIcon icon, params object[] args)
        {
            // Supplies the internal host; through the overloads above, a plain YesNoBox call ends
            // up with Yes as the default button and the exclamation icon.
            return MessageBoxHelper.YesNoBox(MessageBoxHelper.c_dialogHost, message, defaultButton, icon, args);
        }


        public static CtxButtons YesNoBox(IShowDialogHost dialogHost, string message, params object[] args)
        {
            return MessageBoxHelper.YesNoBox(dialogHost, message, CtxButtons.Yes, MessageBoxIcon.Exclamation, args);
        }

        public static CtxButtons YesNoBox(IShowDialogHost dialogHost, string message, CtxButtons defaultButton, MessageBoxIcon icon, params object[] args)
        {
            if (message != null)
            {
                // Unescaping comes before formatting: a message Delete {0}?\nCannot undo
                // (backslash and n typed literally) with the argument site1 shows Delete site1?
                // with Cannot undo on the next line.
                message = MessageBoxHelper.UnescapeString(message);
            }

            if (args != null)
            {
                message = string.Format(message, args);
            }

            CtxMessageBoxOptions options = new CtxMessageBoxOptions(message, MessageBoxHelper.c_caption);
            options.Buttons = CtxButtons.YesNo;
            options.DefaultButton = defaultButton;
            options.Icon = icon;
            options.ShowDialogHost = dialogHost;

            return CtxMessageBox.Show(options);
        }

        public static CtxButtons ErrorBox(string message)
        {
            // Null args here mean no formatting, as in YesNoBox(string).
            return MessageBoxHelper.ErrorBox(message, null);
        }

        public static CtxButtons ErrorBox(string message, params object[] args)
        {
            return MessageBoxHelper.ErrorBox(MessageBoxHelper.c_dialogHost, message, args);
        }

        public static CtxButtons ErrorBox(IShowDialogHost dialogHost, string message, params object[] args)
        {
            if (message != null)
            {
                message = MessageBoxHelper.UnescapeString(message);
            }

            if (args != null)
            {
                message = string.Format(message, args);
            }

            CtxMessageBoxOptions options = new CtxMessageBoxOptions(message, MessageBoxHelper.c_caption);
            options.Buttons = CtxButtons.OK;
            options.Icon = MessageBoxIcon.Hand;
            options.ShowDialogHost = dialogHost;

            return CtxMessageBox.Show(options);
        }

        private static string UnescapeString(string message)
        {
            // Only the two-character sequence backslash-n is converted; other escapes such as
            // backslash-t stay as typed.
            return message.Replace("\\n", "\n");
        }

        public static CtxButtons WarningBox(string message)
        {
            return MessageBoxHelper.WarningBox(message, null);
        }

        public static CtxButtons WarningBox(string message, params object[] args)
        {
            if (message != null)
            {
                message = MessageBoxHelper.UnescapeString(message);
            }
            
            // Unlike the other overloads, a null message with arguments skips formatting instead
            // of reaching string.Format.
            if (args != null && message != null)
            {
                message = string.Format(message, args);
            }

            CtxMessageBoxOptions options = new CtxMessageBoxOptions(message, MessageBoxHelper.c_caption);
            options.Buttons = CtxButtons.OK;
            options.Icon = MessageBoxIcon.Exclamation;
            // Warning boxes always use the internal host, because no overload here takes a dialog
            // host.
            options.ShowDialogHost = MessageBoxHelper.c_dialogHost;

            return CtxMessageBox.Show(options);
        }

        public static CtxButtons InfoBox(string message)
        {
            // The message is shown exactly as given, with no unescaping and no formatting.
            CtxMessageBoxOptions options = new CtxMessageBoxOptions(message, MessageBoxHelper.c_caption);
            options.Buttons = CtxButtons.OK;
            options.Icon = MessageBoxIcon.Asterisk;
            options.ShowDialogHost = MessageBoxHelper.c_dialogHost;

            return CtxMessageBox.Show(options);
        }

        #endregion
    }
}
