using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Web;

namespace Obrotro.WI.SnapIn.Util
{
    /// <summary>
    /// This class handles moving focus between a group of buttons.
    /// </summary>
    public class ButtonHandler
    {
        /// <summary>
        /// Create a ButtonHandler instance and register a buttons in the given group
        /// </summary>
        /// <param name="buttons">the buttons in the group to which focus can
        ///          be moved by using arrow keys</param>
        public static void CreateButtonGroup(params ButtonBase[] buttons)
        {
            // A null or empty group is a no-op, and no handler object is created.
            if (buttons == null || buttons.Length == 0)
            {
                return;
            }

            ButtonHandler btnHandler = new ButtonHandler();
            SortedList<int, ButtonBase> buttonList = new SortedList<int, ButtonBase>(buttons.Length);
            foreach (ButtonBase btn in buttons)
            {
                // When two buttons share a TabIndex, only the first joins the ordered list. The
                // later ones still get the key handler, but IndexOf cannot find them, so arrow
                // keys do nothing on them.
                if (!buttonList.ContainsKey(btn.TabIndex))
                {
                    buttonList.Add(btn.TabIndex, btn);
                }

                // Every button shares one handler instance, so they all see the same ordered list.
                btn.PreviewKeyDown += btnHandler.MoveFocusInList;
            }

            // The list is in TabIndex order, not argument order. For example, buttons with
            // TabIndex 5, 1, 3 are cycled as 1, 3, 5.
            btnHandler.m_buttons = buttonList.Values;
        }

        private IList<ButtonBase> m_buttons;


        private ButtonHandler()
        {
        }


        /// <summary>
        /// Move focus to next Button.
        /// For example, if Tab Order is set to (1,2,3,4,5,6)
        ///  Button(5) is clicked, and right arrow is pressed
        ///    then Button(6) get focus if Button(6) Enabled prperty is true.            
        ///    then Button(1) get focus if Button(6) Enabled prperty is false.
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e"></param>
        private void MoveFocusInList(object sender, PreviewKeyDownEventArgs e)
        {
            // Only arrow keys are handled. A key some other code has already marked as an input
            // key is left alone.
            if (e == null ||
                e.IsInputKey ||
                (!isForward(e.KeyCode) && !isBack(e.KeyCode)))
            {
                return;
            }

            ButtonBase startButton = sender as ButtonBase;
            if (startButton == null)
            {
                return;
            }

            int index = m_buttons.IndexOf(startButton);
            if (index == -1)
            {
                return;
            }

            ButtonBase nextButton = startButton;

            // The loop skips disabled or unfocusable buttons. It ends on its own once it wraps
            // back to the start button, so a group where every other button is disabled leaves
            // focus where it was.
            do
            {
                // if the button is disabled and loop until we found Visible and Enabled button, then set focus.
                index = CalcNextIndex(index, isForward(e.KeyCode));
                nextButton = m_buttons[index];

            } while (nextButton != startButton && (!nextButton.Enabled || !nextButton.CanFocus));

            if (!nextButton.Focused)
            {
                nextButton.Focus();
            }

            // IsInputKey was false to get here, so this always sets it to true. The arrow key is
            // then treated as input for the button rather than as ordinary navigation.
            e.IsInputKey = !e.IsInputKey;
        }

        /// <summary>
        /// Calc the index of next button.
        /// </summary>
        /// <param name="currentIndex">current index</param>
        /// <param name="forward">Moving View is forward</param>
        /// <returns></returns>
        private int CalcNextIndex(int currentIndex, bool forward)
        {
            // The index wraps around. With 4 buttons, going back from 0 gives 3, and going forward
            // from 3 gives 0.
            int result = currentIndex + (forward ? 1 : -1);

            if (result < 0)
            {
                result = this.m_buttons.Count - 1;
            }
            else if (result >= this.m_buttons.Count)
            {
                result = 0;
            }

            return result;
        }

        private static bool isForward(Keys key)
        {
            return Keys.Down == key || Keys.Right == key;
        }

        private static bool isBack(Keys key)
        {
            return Keys.Up == key || Keys.Left == key;
        }
    }


}
